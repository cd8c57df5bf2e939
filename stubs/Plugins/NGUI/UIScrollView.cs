// Stand-in for NGUI's UIScrollView: a panel whose contents scroll. There is no dragging; ResetPosition returns it to where it started.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	Vector3 startPosition;

	void Awake()
	{
		startPosition = transform.localPosition;
	}

	public void ResetPosition()
	{
		transform.localPosition = startPosition;
	}
}
