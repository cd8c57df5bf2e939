// Stand-in for the touch gesture plugin's Gesture: static events for touches, mouse, drag, pinch and rotate; the host raises them.
using UnityEngine;

public class Gesture : MonoBehaviour
{
	public delegate void TouchHandler(Vector2 pos);
	public delegate void DraggingHandler(DragInfo dragInfo);
	public delegate void PinchHandler(PinchInfo PI);
	public delegate void RotateHandler(RotateInfo RI);

	public static event TouchHandler onTouchDownE;
	public static event TouchHandler onTouchUpE;
	public static event TouchHandler onMouse1DownE;
	public static event TouchHandler onMouse1UpE;
	public static event DraggingHandler onDraggingE;
	public static event PinchHandler onPinchE;
	public static event RotateHandler onRotateE;

	public static void RaiseTouchDown(Vector2 pos) { if (onTouchDownE != null) onTouchDownE(pos); }
	public static void RaiseTouchUp(Vector2 pos) { if (onTouchUpE != null) onTouchUpE(pos); }
	public static void RaiseMouse1Down(Vector2 pos) { if (onMouse1DownE != null) onMouse1DownE(pos); }
	public static void RaiseMouse1Up(Vector2 pos) { if (onMouse1UpE != null) onMouse1UpE(pos); }
	public static void RaiseDragging(DragInfo dragInfo) { if (onDraggingE != null) onDraggingE(dragInfo); }
	public static void RaisePinch(PinchInfo PI) { if (onPinchE != null) onPinchE(PI); }
	public static void RaiseRotate(RotateInfo RI) { if (onRotateE != null) onRotateE(RI); }
}
