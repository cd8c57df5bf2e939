// Stand-in for NGUI's UIRoot: the top of a UI hierarchy; keeps the list of roots for Broadcast.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();

	void OnEnable()
	{
		list.Add(this);
	}

	void OnDisable()
	{
		list.Remove(this);
	}

	// Sends the message to every root and all of its children.
	public static void Broadcast(string funcName)
	{
		list.RemoveAll(r => r == null || r.gameObject == null);
		foreach (UIRoot root in list.ToArray())
			if (root != null)
				root.BroadcastMessage(funcName, SendMessageOptions.DontRequireReceiver);
	}
}
