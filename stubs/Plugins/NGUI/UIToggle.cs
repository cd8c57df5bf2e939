// Stand-in for NGUI's UIToggle: a checkbox, or a radio button when it shares a group; a click flips it and onChange runs with UIToggle.current set, and the checkbox's message functionName(state) goes to eventReceiver.
// Its active sprite (the checkmark) shows while it is on and is hidden (alpha 0) while it is off, at once.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	static readonly List<UIToggle> list = new List<UIToggle>();

	public static UIToggle current;

	public int group;
	public bool startsActive;
	public UIWidget activeSprite;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public GameObject eventReceiver;
	public string functionName;

	bool isActive;
	bool started;

	// Before Start this is the starting state. A toggle in a group is only turned off by another one of the group turning on.
	public bool value
	{
		get { return started ? isActive : startsActive; }
		set
		{
			if (!started)
				startsActive = value;
			else if (group == 0 || value)
				Set(value);
		}
	}

	public bool isChecked
	{
		get { return value; }
		set { this.value = value; }
	}

	void OnEnable()
	{
		list.Add(this);
	}

	void OnDisable()
	{
		list.Remove(this);
	}

	// As NGUI does, Start sets the starting state as a change, so onChange runs once here.
	void Start()
	{
		if (started)
			return;
		isActive = !startsActive;
		started = true;
		Set(startsActive);
	}

	void OnClick()
	{
		if (enabled)
			value = !value;
	}

	public void Set(bool state, bool notify = true)
	{
		if (!started)
		{
			isActive = state;
			startsActive = state;
			return;
		}
		if (isActive == state)
			return;
		list.RemoveAll(t => t == null || t.gameObject == null);
		if (group != 0 && state)
			foreach (UIToggle t in list.ToArray())
				if (t != this && t != null && t.group == group)
					t.Set(false);
		isActive = state;
		if (activeSprite != null)
			activeSprite.alpha = state ? 1f : 0f;
		if (notify && current == null)
		{
			current = this;
			try
			{
				EventDelegate.Execute(onChange);
				if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
					eventReceiver.SendMessage(functionName, state, SendMessageOptions.DontRequireReceiver);
			}
			finally
			{
				current = null;
			}
		}
	}
}
