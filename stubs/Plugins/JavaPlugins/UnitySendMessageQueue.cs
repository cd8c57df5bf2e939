// Stand-in for the Android player's UnitySendMessage: the Java plugins' answers are delivered on the next frame as GameObject.Find(name).SendMessage(method, text).
using System.Collections.Generic;
using UnityEngine;

class UnitySendMessageQueue : MonoBehaviour
{
	struct Message
	{
		public string objectName;
		public string method;
		public string text;
	}

	static UnitySendMessageQueue runner;
	static List<Message> queue = new List<Message>();

	public static void Send(string objectName, string method, string text)
	{
		if (runner == null)
		{
			// A fresh engine (or the first call): answers meant for the old objects are dropped.
			queue.Clear();
			GameObject go = new GameObject("UnitySendMessageQueue");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<UnitySendMessageQueue>();
		}
		queue.Add(new Message { objectName = objectName, method = method, text = text ?? string.Empty });
	}

	void Update()
	{
		if (queue.Count == 0)
			return;
		List<Message> due = queue;
		queue = new List<Message>();
		foreach (Message m in due)
		{
			GameObject target = GameObject.Find(m.objectName);
			if (target == null)
			{
				Debug.Log("UnitySendMessage: no object " + m.objectName + " for " + m.method);
				continue;
			}
			target.SendMessage(m.method, m.text, SendMessageOptions.DontRequireReceiver);
		}
	}
}
