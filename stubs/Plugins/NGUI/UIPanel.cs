// Stand-in for NGUI's UIPanel: groups widgets under one alpha and depth; clips and draws nothing.
// The order in which panels were shown tells which lies on top, as NGUI's camera raycast finds it.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	static int shownCount;

	public int depth;
	[SerializeField] float mAlpha = 1f;
	[System.NonSerialized] public int shownOrder;

	void OnEnable()
	{
		shownOrder = ++shownCount;
	}

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = NGUIMath.Clamp01(value); }
	}
}
