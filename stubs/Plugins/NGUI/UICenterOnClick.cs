// Stand-in for NGUI's UICenterOnClick: a click on the object centres the UICenterOnChild above it on the object.
using UnityEngine;

public class UICenterOnClick : MonoBehaviour
{
	void OnClick()
	{
		UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
		if (center != null)
			center.CenterOn(transform);
	}
}
