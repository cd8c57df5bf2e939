using UnityEngine;

/// <summary>
/// Checkbox script can be attached to any object that contains a collider.
/// </summary>

#if UNITY_3_5
[AddComponentMenu("NGUI/Interaction/Checkbox")]
#else
#endif
public class UICheckbox : UIToggle
{	
	public void Set(bool argVal)
	{
		value = argVal;
	}

	public bool isDisabled
	{
		get { return !value; }
	}
}
