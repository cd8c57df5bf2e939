/*
 * Fills a reward card's name, quantity, description and sprites from the reward looked up by its
 * ID in OS_RewardsManager.
 */
using UnityEngine;

public class UIMCS_RewardInfoCard : MonoBehaviour 
{
	public UISprite thumb;
	public UISprite qtyThumb;
	public UILabel lblName;
	public UILabel lblQty;
	public UILabel lblDescription;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
		
	public void setInfo( string pr_id ) {
		
		print( "setInfo" + pr_id );

		OS_Reward reward = OS_RewardsManager.instance.getReward(pr_id);		

		lblDescription.text = reward.description;
		// For example, qty 1234 gives "+1,234" and 0 gives "+0"; the group separator follows the
		// current culture.
		lblQty.text = string.Format("+{0:#,0}", reward.qty);
		lblName.text = reward.reward_name;
		thumb.spriteName = reward.pr_thumb;
		qtyThumb.spriteName = reward.qty_thumb;

	}
}
