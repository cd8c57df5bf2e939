// Stand-in for NGUI's UICamera: the camera that turns touches into NGUI events. It reads no input; the host's tap calls Notify.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static readonly List<UICamera> list = new List<UICamera>();
	static int notifying;

	// The camera of the first enabled UICamera.
	public static Camera mainCamera
	{
		get
		{
			foreach (UICamera c in list)
				if (c != null && c.gameObject != null && c.enabled)
					return c.GetComponent<Camera>();
			return null;
		}
	}

	void Awake()
	{
		list.Add(this);
	}

	void OnDestroy()
	{
		list.Remove(this);
	}

	// Sends an NGUI event (OnPress with true/false, OnClick with null, ...) to the scripts of an active object.
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (notifying > 10 || go == null || !go.activeInHierarchy)
			return;
		notifying++;
		try
		{
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		}
		finally
		{
			notifying--;
		}
	}
}
