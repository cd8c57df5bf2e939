// Stand-in for NGUI's UIProgressBar: a value from 0 to 1; a change runs onChange with UIProgressBar.current set. Draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public delegate void OnDragFinished();

	public static UIProgressBar current;

	public Transform thumb;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public OnDragFinished onDragFinished;
	[SerializeField] float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = NGUIMath.Clamp01(value);
			if (v == mValue)
				return;
			mValue = v;
			if (isActiveAndEnabled)
				Notify();
		}
	}

	// As NGUI does, Start reports the starting value through onChange once.
	void Start()
	{
		OnStart();
		Notify();
	}

	protected virtual void OnStart()
	{
	}

	void Notify()
	{
		if (current != null)
			return;
		current = this;
		try
		{
			EventDelegate.Execute(onChange);
		}
		finally
		{
			current = null;
		}
	}
}
