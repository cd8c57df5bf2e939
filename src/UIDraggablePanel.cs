using UnityEngine;

/// <summary>
/// This script, when attached to a panel, will make it possible to drag it using one or more fingers.
/// If there is a UIDragPanelContents present, it can drag the panel's contents instead.
/// </summary>

#if UNITY_3_5
[AddComponentMenu("NGUI/Interaction/Draggable Panel")]
#else
#endif
public class UIDraggablePanel : UIScrollView
{
}
