using UnityEngine;

/// <summary>
/// Progress of an upload, shown on a bar and as a percent label, e.g. 42.6 shows "43%".
/// </summary>
public class UIMCSUploadProgressWindow : MonoBehaviour {

	public UISlider progressBar;
	public UILabel lblProgress;

	/// <summary>
	/// percent runs from 0 to 100; values outside are held to that range.
	/// </summary>
	public void setProgress(float percent) {
		percent = Mathf.Clamp(percent, 0f, 100f);
		if(progressBar != null) {
			progressBar.value = percent / 100f;
		}
		if(lblProgress != null) {
			lblProgress.text = string.Format("{0:0}%", percent);
		}
	}
}
