// Stand-in for NGUI's UIPanel: groups widgets under one alpha and depth; clips and draws nothing.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public int depth;
	[SerializeField] float mAlpha = 1f;

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = NGUIMath.Clamp01(value); }
	}
}
