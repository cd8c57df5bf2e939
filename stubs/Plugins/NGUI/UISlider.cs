// Stand-in for NGUI's UISlider: a progress bar with a thumb; releasing the thumb ends a drag (onDragFinished). No dragging.
using UnityEngine;

public class UISlider : UIProgressBar
{
	// The older name of value.
	public float sliderValue
	{
		get { return value; }
		set { this.value = value; }
	}

	protected override void OnStart()
	{
		if (thumb != null)
			UIEventListener.Get(thumb.gameObject).onPress += OnPressThumb;
	}

	void OnPressThumb(GameObject go, bool isPressed)
	{
		if (!isPressed && onDragFinished != null)
			onDragFinished();
	}
}
