// Stand-in for NGUI's UIButtonActivate: a click switches the target object on (or off, when state is false).
using UnityEngine;

public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick()
	{
		if (target != null)
			target.SetActive(state);
	}
}
