// Stand-in for NGUI's AnimatedAlpha: a value an animation drives, copied each frame to the alpha of the widget or panel beside it.
using UnityEngine;

public class AnimatedAlpha : MonoBehaviour
{
	public float alpha = 1f;

	UIWidget widget;
	UIPanel panel;

	void OnEnable()
	{
		widget = GetComponent<UIWidget>();
		panel = GetComponent<UIPanel>();
		LateUpdate();
	}

	void LateUpdate()
	{
		if (widget != null)
			widget.alpha = alpha;
		if (panel != null)
			panel.alpha = alpha;
	}
}
