using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Photo cropper: shows the picked photo (targetPhoto) under a square frame (cropFrame); the
/// player moves and scales the photo until the part wanted lies in the frame. crop() cuts that
/// part out, scaled to thumbSize pixels square, and saves it as a PNG file at
/// cropped_cache_file_path. Without a frame the largest centred square of the photo is taken.
/// </summary>
public class UIMCS_PhotoCropperWindow : MonoBehaviour {

	public UITexture targetPhoto;
	public UIWidget cropFrame;
	public int thumbSize = 256;

	public string cropped_cache_file_path;

	const string kCroppedFileName = "cropped_profile_photo.png";

	public IEnumerator crop() {
		// One frame so the last move of the photo is in place before it is read.
		yield return null;

		Texture2D source = targetPhoto.mainTexture as Texture2D;
		if(source == null) {
			Debug.Log("crop: no photo");
			yield break;
		}

		float u0, v0, u1, v1;
		getCropUV(source, out u0, out v0, out u1, out v1);

		int size = Mathf.Max(thumbSize, 1);
		Texture2D thumb = new Texture2D(size, size);
		Color[] pixels = new Color[size * size];
		for(int y = 0; y < size; y++) {
			float v = Mathf.Lerp(v0, v1, (y + 0.5f) / size);
			for(int x = 0; x < size; x++) {
				float u = Mathf.Lerp(u0, u1, (x + 0.5f) / size);
				// Parts of the frame beyond the photo stay transparent.
				if(u < 0 || u > 1 || v < 0 || v > 1) {
					pixels[y * size + x] = new Color(0, 0, 0, 0);
				} else {
					pixels[y * size + x] = source.GetPixelBilinear(u, v);
				}
			}
		}
		thumb.SetPixels(pixels);
		thumb.Apply();

		cropped_cache_file_path = Path.Combine(Application.temporaryCachePath, kCroppedFileName);
		File.WriteAllBytes(cropped_cache_file_path, thumb.EncodeToPNG());
		Destroy(thumb);
		print("cropped photo saved: " + cropped_cache_file_path);
	}

	/// <summary>
	/// The frame's corners as texture coordinates of the photo (0..1 across the photo, from the
	/// bottom left). Both widgets are centred on their objects.
	/// </summary>
	void getCropUV(Texture2D source, out float u0, out float v0, out float u1, out float v1) {
		if(cropFrame == null || targetPhoto.width <= 0 || targetPhoto.height <= 0) {
			float side = Mathf.Min(source.width, source.height);
			float du = side / source.width / 2f;
			float dv = side / source.height / 2f;
			u0 = 0.5f - du; u1 = 0.5f + du;
			v0 = 0.5f - dv; v1 = 0.5f + dv;
			return;
		}
		Transform frame = cropFrame.transform;
		Vector3 bl = frame.TransformPoint(new Vector3(-cropFrame.width / 2f, -cropFrame.height / 2f, 0));
		Vector3 tr = frame.TransformPoint(new Vector3(cropFrame.width / 2f, cropFrame.height / 2f, 0));
		Vector3 a = targetPhoto.transform.InverseTransformPoint(bl);
		Vector3 b = targetPhoto.transform.InverseTransformPoint(tr);
		u0 = a.x / targetPhoto.width + 0.5f;
		v0 = a.y / targetPhoto.height + 0.5f;
		u1 = b.x / targetPhoto.width + 0.5f;
		v1 = b.y / targetPhoto.height + 0.5f;
	}
}
