// Stand-in for iOS Native's IOSImagePickResult: the outcome of picking a picture, with the picture when one was picked.
using UnityEngine;

public class IOSImagePickResult : ISN_Result
{
	public Texture2D image { get; private set; }

	public IOSImagePickResult(Texture2D image) : base(image != null)
	{
		this.image = image;
	}
}
