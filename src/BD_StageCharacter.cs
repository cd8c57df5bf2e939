/*
 * Shows the character anchor that matches the player's active level, where level n selects anchor
 * n-1, and plays reactions on it. These are idle and blink at start, a bad reaction for two
 * seconds when the shooter fires with nothing to shoot, and a flickering mutation with camera
 * shake and sound on level up. Start waits a frame, then reads the stage character data from the
 * manager's instance before the first setup.
 */
using UnityEngine;
using System.Collections;
using DorroRix;
[System.Serializable]
public class DB_StageCharInfo {

	public GameObject prefab;

	public string stage;
	public string idle;
	public string good;
	public string bad;
}

public class BD_StageCharacter : MonoBehaviour {



	DB_StageCharInfo[] stageCharInfo;
	public GameObject fx_mutating;
	public string sfx_mutate;
	public BRANELOR_Shakable shakableCamera;
	public BD_CharacterAnchor[] charAnchors;

	void OnEnable(){
		BD_PlayerData.OnLevelUp += BD_PlayerData_OnLevelUp;
		BD_StarCoinShooter.OnEmptyShoot += BD_StarCoinShooter_OnEmptyShoot;
	}

	void OnDisable(){
		BD_PlayerData.OnLevelUp -= BD_PlayerData_OnLevelUp;
		BD_StarCoinShooter.OnEmptyShoot -= BD_StarCoinShooter_OnEmptyShoot;
	}

	public void Awake(){
		// The mutation effect stays hidden until a level up turns it on.
		fx_mutating.gameObject.SetActive(false);
	}

	/* on level up called
   */ 
	void BD_PlayerData_OnLevelUp ()
	{
		StartCoroutine(doMutate());
	}

	IEnumerator Start () {

		yield return null;
		stageCharInfo = BD_StageCharacterManager.instance.stageCharInfo;
		//initial character
		setCharacter();
		setEffectAutoFeed(false);
		doIdle();
		doBlink();
	}

	public void setCharacter(){
		for(int i=0;i<charAnchors.Length;i++){
			// Level 3 keeps only anchor 2; a level outside the array hides every anchor.
			if(BD_PlayerData.instance.getActiveLevel()-1 != i){
				charAnchors[i].gameObject.SetActive(false);
			}	
		}

		for(int i=0;i<charAnchors.Length;i++){
			if(BD_PlayerData.instance.getActiveLevel()-1 == i){
				charAnchors[i].gameObject.SetActive(true);
				break;
			}	
		}

		// Runs after the anchor switch, so inventory listeners run with the new anchor already
		// active.
		BD_CharacterPropsManager.instance.forceInventoryUpdated();
	}

	public void setCharacter(int index){
		for(int i=0;i<charAnchors.Length;i++){
			charAnchors[i].gameObject.SetActive(index == i);
		}
	}

	public void doIdle(){
		// Indexes by level minus one, so a level of 0 or one above the array length throws.
		charAnchors[BD_PlayerData.instance.getActiveLevel()-1].doIdle();
	}

	public void doBlink(){
		charAnchors[BD_PlayerData.instance.getActiveLevel()-1].doBlink();
	}

	void BD_StarCoinShooter_OnEmptyShoot ()
	{
		StartCoroutine(coDoBad());
	}

	IEnumerator coDoBad(){
		doBad();
		yield return new WaitForSeconds(2);
		doIdle();
	}

	public void doGood(){
	}
	public void doBad(){
	}

	/// <summary>
	/// Flickers between the previous anchor (allabex_level-2) and the new one three times before
	/// settling on the new one.
	/// </summary>
	IEnumerator doMutate(){
		shakableCamera.shakeCamera(4, Vector3.one * 10);

		AudioController.Play(sfx_mutate);

		fx_mutating.SetActive(true);
		setCharacter();
		doIdle();
		// Each cycle shows the new anchor for 0.2 s and the earlier one for 0.1 s, which takes 0.9
		// s in all before the final blink.
		yield return new WaitForSeconds(0.2f);
		// Needs allabex_level to be at least 2 here, otherwise the index is -1 and no anchor stays
		// active.
		setCharacter((int)BD_PlayerData.instance.allabex_level-2);
		doIdle();
		yield return new WaitForSeconds(0.1f);
		setCharacter();
		doIdle();
		yield return new WaitForSeconds(0.2f);
		setCharacter((int)BD_PlayerData.instance.allabex_level-2);
		doIdle();
		yield return new WaitForSeconds(0.1f);
		setCharacter();
		doIdle();
		yield return new WaitForSeconds(0.2f);
		setCharacter((int)BD_PlayerData.instance.allabex_level-2);
		doIdle();
		yield return new WaitForSeconds(0.1f);
		setCharacter();
		doIdle();
		doBlink();
	}

	public GameObject fx_AutoFeed;

	internal void setEffectAutoFeed(bool p)
	{
		// A missing effect object is allowed; the call then does nothing.
		if(fx_AutoFeed != null)
			fx_AutoFeed.SetActive(p);
	}
}
