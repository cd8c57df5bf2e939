// Stand-in for NGUI's TypewriterEffect: reveals its label's text a character at a time, charsPerSecond of them per second of game time, then stops.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;

	UILabel label;
	string fullText;
	float elapsed;

	void Update()
	{
		if (label == null)
		{
			label = GetComponent<UILabel>();
			if (label == null)
			{
				enabled = false;
				return;
			}
			fullText = label.text;
			elapsed = 0f;
		}
		elapsed += Time.deltaTime;
		int shown = (int)(elapsed * Mathf.Max(1, charsPerSecond));
		if (shown >= fullText.Length)
		{
			label.text = fullText;
			enabled = false;
			return;
		}
		label.text = fullText.Substring(0, shown);
	}
}
