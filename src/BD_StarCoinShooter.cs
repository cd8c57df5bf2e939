/*
 * Spawns star coin bullets from a start point toward a target as long as the player has budget,
 * either as a fixed count or as a press-and-hold stream. Each coin raises OnFeedStarCoin and
 * counts a daily quest action. A stream stops early when the player levels up, and
 * OnFeedStarCoinFinished fires once at the end only if some coin was spawned. OnEmptyShoot is
 * raised separately through doEmpty.
 */
using UnityEngine;
using System.Collections;

public class BD_StarCoinShooter : MonoBehaviour{
	public Transform target;
	public PoolableObject  coinPrefab; 
	public Transform from;
	public UIPanel parentPanel;

	public static event System.Action OnFeedStarCoin;
	public static event System.Action OnEmptyShoot;
	public static event System.Action OnFeedStarCoinFinished;

	private bool feeding = false;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void doShoot(int count){
		StartCoroutine(coShoot(count));
	}

	public bool isFeeding(){
		return feeding;
	}

	IEnumerator coShoot(int count){
		bool feeded = false;
		feeding = true;
		for(int i=0;i<count;i++){
			// An iteration without budget spawns nothing and does not wait, so the remaining
			// iterations end in the same frame.
			if(BD_PlayerData.instance.hasBugdet()){

				feeded = true;
				BD_StarCoinBullet bullet =  BRANELORSysUtil.instantiateChildCenter<BD_StarCoinBullet>(coinPrefab.gameObject, parentPanel.gameObject);

				bullet.target = target;
				bullet.transform.localPosition = Vector3.one;
				//start position
				bullet.transform.position = from.position;
				bullet.shoot();
				if(BD_StarCoinShooter.OnFeedStarCoin != null){
					BD_StarCoinShooter.OnFeedStarCoin();
				}
				//count quest
				BD_DailyQuestManager.instance.commitQuestAction(BD_DailyQuestManager.QUEST_TYPE.feed_allabex);

				if(BD_PlayerData.instance.isLevelUp()){
					// Stops before the wait, so the level-up coin is the last one.
					break;
				}
				yield return new WaitForSeconds(0.2f);

			}
		}
		this.feeding = false;
		if(feeded && BD_StarCoinShooter.OnFeedStarCoinFinished != null){
			BD_StarCoinShooter.OnFeedStarCoinFinished();
		}
	}

	internal void doEmpty()
	{
		if(BD_StarCoinShooter.OnEmptyShoot != null){
			BD_StarCoinShooter.OnEmptyShoot();
		}
	}

	#region Click-Point-down
	private bool pressFeed;
	private int pressFeedGen = 0;

	public void beginFeedStar(int pressFeedSpeed){
		StartCoroutine(coStopAndBeginFeed(pressFeedSpeed));
	}

	public IEnumerator coStopAndBeginFeed(int t){
		// Clears the flag and waits one frame before a new press loop starts; an earlier loop
		// ends once a newer one has begun.
		pressFeed = false;
		yield return null;
		StartCoroutine(coBeginFeedStar(t));
	}

	public IEnumerator coBeginFeedStar(int pressFeedSpeed){
		feeding = true;
		this.pressFeed = true;
		// The first loop gets generation 1; a later press makes it 2, so loop 1 fails its check
		// when it next resumes.
		int gen = ++pressFeedGen;
		bool feeded = false;
		while(BD_PlayerData.instance.hasBugdet() && pressFeed && gen == pressFeedGen ){
			feeded = true;
			BD_StarCoinBullet bullet =  BRANELORSysUtil.instantiateChildCenter<BD_StarCoinBullet>(coinPrefab.gameObject, parentPanel.gameObject);
			
			bullet.target = target;
			bullet.transform.localPosition = Vector3.one;
			//start position
			bullet.transform.position = from.position;
			bullet.shoot();
			if(BD_StarCoinShooter.OnFeedStarCoin != null){
				BD_StarCoinShooter.OnFeedStarCoin();
			}
			//count quest
			BD_DailyQuestManager.instance.commitQuestAction(BD_DailyQuestManager.QUEST_TYPE.feed_allabex);
			
			if(BD_PlayerData.instance.isLevelUp()){
				break;
			}
			// A speed of 2 halves the interval to 0.1 s.
			yield return new WaitForSeconds(0.2f/pressFeedSpeed);
		}
		
		if(feeded && BD_StarCoinShooter.OnFeedStarCoinFinished != null){
			BD_StarCoinShooter.OnFeedStarCoinFinished();
		}
	}

	public void stopFeedStar(){
		// Ends the hold loop at its next check; a fixed-count loop ignores pressFeed and clears
		// feeding itself when it ends.
		this.feeding = false;
		this.pressFeed = false;
	}
	#endregion
}
