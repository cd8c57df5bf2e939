// Stand-in for NGUI HUD Text's HUDText: each Add shows a label under it that stays for its duration, then rises and fades out over a second (real time).
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
	const float FadeTime = 1f;
	const float Rise = 40f;

	class Entry
	{
		public UILabel label;
		public float start;
		public float stay;
	}

	readonly List<Entry> entries = new List<Entry>();

	public void Add(object obj, Color c, float stayDuration)
	{
		GameObject go = new GameObject("HUD text");
		go.layer = gameObject.layer;
		Transform t = go.transform;
		t.parent = transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		UILabel label = go.AddComponent<UILabel>();
		label.text = obj != null ? obj.ToString() : "";
		label.color = c;
		entries.Add(new Entry { label = label, start = Time.realtimeSinceStartup, stay = stayDuration });
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		for (int i = entries.Count - 1; i >= 0; i--)
		{
			Entry e = entries[i];
			if (e.label == null)
			{
				entries.RemoveAt(i);
				continue;
			}
			float f = (now - e.start - e.stay) / FadeTime;
			if (f <= 0f)
				continue;
			if (f >= 1f)
			{
				Destroy(e.label.gameObject);
				entries.RemoveAt(i);
				continue;
			}
			e.label.alpha = 1f - f;
			e.label.transform.localPosition = new Vector3(0f, Rise * f, 0f);
		}
	}
}
