// Stand-in for NGUI's UITexture: a widget showing a texture or a material's texture; keeps them, draws nothing.
using UnityEngine;

public class UITexture : UIWidget
{
	public Material material;
	[SerializeField] Texture mTexture;

	public Texture mainTexture
	{
		get
		{
			if (mTexture != null)
				return mTexture;
			return material != null ? material.mainTexture : null;
		}
		set { mTexture = value; }
	}
}
