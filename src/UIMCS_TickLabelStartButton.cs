/*
 * Shows the ticket total as "+N" on a label and refreshes it whenever the ticket label reports a
 * count change.
 */
using UnityEngine;

public class UIMCS_TickLabelStartButton : MonoBehaviour {


	public UILabel lblTicketTotalcount;

	// Use this for initialization
	void OnEnable () {
		// Subscribed only while enabled and removed in OnDisable.
		UIMCS_TicketLabel.OnTicketCountUpdated += HandleOnTicketCountUpdated;
	}

	void OnDisable(){
		UIMCS_TicketLabel.OnTicketCountUpdated -= HandleOnTicketCountUpdated;
	}

	void HandleOnTicketCountUpdated ()
	{
		onContentsUpdated();
	}
	
	void Start () {
		updateTicketCount();
	}

	public void onContentsUpdated(){
		updateTicketCount();
	}

	void updateTicketCount(){
		// A count of 3 shows as "+3".
		lblTicketTotalcount.text = string.Format("+{0}",GameProgressManager.GetInstance().TicketCount);
	}
}
