using UnityEngine;
using System;

/// <summary>
/// Bridge to the iOS video capture plugin's save-to-photo-roll result. On Android nothing reports
/// it, so the event never fires.
/// </summary>
public class MCSiVidCapProManager : MonoBehaviour {

	public static event Action<iVidCapProEdit.StatusCode> OnPhotoRollSaveResult;
}
