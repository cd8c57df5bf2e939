// Stand-in for NGUI's UICenterOnChild: centres a scroll view on one of its children. It moves at once (no spring) and then calls onFinished.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnFinished();

	public OnFinished onFinished;

	public GameObject centeredObject { get; private set; }

	// Moves the scroll view above so the target sits at its origin.
	public void CenterOn(Transform target)
	{
		centeredObject = target != null ? target.gameObject : null;
		UIScrollView view = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (view != null && target != null)
		{
			Transform vt = view.transform;
			Vector3 offset = vt.InverseTransformPoint(target.position);
			Vector3 s = vt.localScale;
			Vector3 p = vt.localPosition;
			vt.localPosition = new Vector3(p.x - offset.x * s.x, p.y - offset.y * s.y, p.z);
		}
		if (onFinished != null)
			onFinished();
	}
}
