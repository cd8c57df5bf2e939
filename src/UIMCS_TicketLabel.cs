using UnityEngine;
using System;

/// <summary>
/// Shows the ticket count and, while a ticket is charging, the time left until the next one.
/// Each refresh tells listeners that the count may have changed.
/// </summary>
public class UIMCS_TicketLabel : MonoBehaviour {
	public static event Action OnTicketCountUpdated;

	public UILabel lblTicketCount;
	public UILabel lblNextTicketTime;
	// Shown in place of the countdown when tickets are full.
	public GameObject pnlFull;

	int shownCount = -1;
	float elapsed;

	void OnEnable() {
		onContentsUpdated();
	}

	public void onContentsUpdated() {
		GameProgressManager gpm = GameProgressManager.GetInstance();
		shownCount = gpm.TicketCount;
		if(lblTicketCount != null)
			lblTicketCount.text = shownCount.ToString();

		updateNextTime();

		if(OnTicketCountUpdated != null)
			OnTicketCountUpdated();
	}

	void Update() {
		elapsed += Time.deltaTime;
		if(elapsed < 1f)
			return;
		elapsed = 0;

		GameProgressManager gpm = GameProgressManager.GetInstance();
		// Once the countdown has run out, asking whether a ticket can be spent charges the new ones.
		if(gpm.Tickets != null && gpm.isTicketChargable() && !gpm.needUpdateNewTicketChageRemaingTime())
			gpm.isTicketConsumable();

		if(gpm.TicketCount != shownCount)
			onContentsUpdated();
		else
			updateNextTime();
	}

	void updateNextTime() {
		GameProgressManager gpm = GameProgressManager.GetInstance();
		bool charging = gpm.needUpdateNewTicketChageRemaingTime();

		if(pnlFull != null)
			pnlFull.SetActive(!gpm.isTicketChargable());

		if(lblNextTicketTime == null)
			return;
		lblNextTicketTime.gameObject.SetActive(charging);
		if(charging) {
			TimeSpan left = gpm.NewTicketNextTime - DateTime.Now;
			lblNextTicketTime.text = string.Format("{0:00}:{1:00}", (int)left.TotalMinutes, left.Seconds);
		}
	}
}
