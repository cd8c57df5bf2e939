using UnityEngine;

/// <summary>
/// The inbox button's badge: lit while new mail waits, with the number of mails in the box.
/// </summary>
public class MessageCountControl : MonoBehaviour {
	public static MessageCountControl instance;

	public GameObject badge;
	public UILabel lblCount;

	void Awake() {
		instance = this;
		setNewMail(false);
	}

	public void setNewMail(bool hasNew) {
		if(badge != null)
			badge.SetActive(hasNew);
		if(lblCount != null) {
			int cnt = 0;
			if(RemoteLevelLoadManager.instance != null && RemoteLevelLoadManager.instance.Mailbox != null)
				cnt = RemoteLevelLoadManager.instance.Mailbox.Count;
			lblCount.text = cnt.ToString();
		}
	}
}
