// Stand-in for NGUI's UISprite: keeps the sprite name, atlas and fill settings; draws nothing.
using System;
using UnityEngine;

public class UISprite : UIWidget
{
	public enum FillDirection
	{
		Horizontal,
		Radial360
	}

	public string spriteName = "";
	public UIAtlas atlas;
	public FillDirection fillDirection = FillDirection.Horizontal;
	public bool invert;
	[SerializeField] float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = NGUIMath.Clamp01(value); }
	}

	// The atlas holds no sprite sizes here, so only the position snaps to whole pixels.
	public void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3((float)Math.Round(p.x), (float)Math.Round(p.y), p.z);
	}
}
