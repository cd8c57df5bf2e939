/*
 * Runs the endless upward mode. As the commander climbs it spawns chunks ahead, swaps the theme
 * every few chunks, destroys chunks left behind and tracks the highest point reached. It counts
 * enemy kills and raises game over when the commander is lost, listening to force and level events
 * only while enabled. spawn picks squads for the current wave and releases them through a
 * coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class OS_RunController : MonoBehaviour {
	public static OS_RunController instance;
	public float chunkLength;
	public GameObject[] edgesBetweenTheme;
	public List<OS_Run_Chunk> chunks;
	public int currentChunkIndex;
	public int currentThemeIndex;
	public int changeThemeEvery;
	public ObscuredInt killCnt = 0;
	public ChunkThemeInfo[] chunkThemeInfo;
	public List<OS_SurvivalEnemySquad> squads;
	public List<OS_SurvivalWaveInfo> wavesInfo;
	public List<OS_SurvivalEnemySquad> squadToGen;
	private OS_SurvivalWaveInfo currentWave;
	public int waveIndex;
	private int squadGenCnt;
	private ObscuredFloat distance;
	private float _distance;
	public static event Action<int> OnKillCntUpdated;
	public static event Action OnRunGameOver;

	void OnEnable() {
		OS_ForcesController.OnForceDestroyed += onForceDestroyed;
		OS_ForcesController.OnForceRemoved += onForceRemoved;
		OS_GameController.OnLoadLevelFinished += HandleOnLoadLevelFinished;
	}
	void OnDisable() {
		OS_ForcesController.OnForceDestroyed -= onForceDestroyed;
		OS_ForcesController.OnForceRemoved -= onForceRemoved;
		OS_GameController.OnLoadLevelFinished -= HandleOnLoadLevelFinished;
	}
	
	void onForceRemoved(OS_LifeMover f) {
		checkRunGameOver(f);
	}
	
	void onForceDestroyed(OS_LifeMover f) {
		// Only enemy deaths count as kills; every death or removal still checks for game over.
		if(f.forceSide == OS_LifeMover.FORCE_SIDE.enemy) {
			killCnt++;
			if (OnKillCntUpdated != null)
			{
				OnKillCntUpdated((int)this.killCnt);
			}
		}
		checkRunGameOver(f);
	}
	
	void checkRunGameOver(OS_LifeMover f) {
		// Game over fires when no commander exists or when the lost unit is the commander itself.
		if(OS_ForcesController.instance.commander==null || OS_ForcesController.instance.commander.GetComponent<OS_LifeMover>()==f) {
			if (OnRunGameOver!=null)
				OnRunGameOver();
		}
	}

	void HandleOnLoadLevelFinished ()
	{
	}

	//UPDATE ENEMIES---------------------------
	private void pickSquads() {
		squadToGen = new List<OS_SurvivalEnemySquad>();
		// Adds random squads until their member total reaches genCnt, so it can overshoot: with
		// genCnt 5 and three-man squads it picks two, six units.
		int cnt = currentWave.genCnt;
		while(cnt>0) {
			int id = getSquadIndex();
			OS_SurvivalEnemySquad squad = squads[id];
			squadToGen.Add(squad);
			cnt -= squad.members.Count;
		}
	}
	private int getSquadIndex() {
		int c = UnityEngine.Random.Range(0,squads.Count);
		// Rerolls until it finds a squad allowed at this wave, meaning minWaveIndex is not above
		// waveIndex.
		while(squads[c].minWaveIndex>waveIndex) {
			c = UnityEngine.Random.Range(0,squads.Count);
		}
		return c;
	}
	public void spawn(OS_DummyEnemyGroupRun group) {
		currentWave = wavesInfo[waveIndex];
		pickSquads();
		squadGenCnt++;
		// The wave steps up once every four spawns: the fourth call makes waveIndex 1.
		waveIndex = squadGenCnt / 4;
		if(waveIndex >= wavesInfo.Count) {
			// Past the last wave, the index falls back to the entry ten before the end.
			waveIndex = wavesInfo.Count-10;
		}
		StartCoroutine(coSpawn(group));
	} 
	private IEnumerator coSpawn(OS_DummyEnemyGroupRun group) {
		foreach(OS_SurvivalEnemySquad squad in squadToGen) {
			// One random dummy per squad serves as the spawn template for all its members.
			OS_DummyEnemy dummy = group.dummies[UnityEngine.Random.Range(0,group.dummies.Length)];
			foreach(OS_LifeMover.ENEMY_UNIT_TYPE eType in squad.members) {
				dummy.enemyUnitType = eType;
				// Each stat level is the wave level minus a random amount below unitLevelRandom,
				// clamped to 0..6; level 4 with random 2 gives 3 or 4.
				dummy.unitLevel.aAttackPowerLevel = Mathf.Clamp(currentWave.unitLevel - UnityEngine.Random.Range(0,currentWave.unitLevelRandom),0,6);
				dummy.unitLevel.aAttackRangeLevel = Mathf.Clamp(currentWave.unitLevel - UnityEngine.Random.Range(0,currentWave.unitLevelRandom),0,6);
				dummy.unitLevel.aDeffenseLevel = Mathf.Clamp(currentWave.unitLevel - UnityEngine.Random.Range(0,currentWave.unitLevelRandom),0,6);
				dummy.unitLevel.aMovingSpeedLevel = Mathf.Clamp(currentWave.unitLevel - UnityEngine.Random.Range(0,currentWave.unitLevelRandom),0,6);
				dummy.unitLevel.aFireSpeedLevel = Mathf.Clamp(currentWave.unitLevel - UnityEngine.Random.Range(0,currentWave.unitLevelRandom),0,6);

				GameObject leaderEnemy = OS_SpawnManager.instance.doEnemySpawn(eType,dummy);
				OS_Follower f = leaderEnemy.GetComponent<OS_Follower>();
				f.GetComponent<OS_StackFSM>().isInBossGroup = true;
				yield return new WaitForSeconds(currentWave.genInterval);
			}
			yield return new WaitForSeconds(currentWave.squadGenInterval);
		}
	}
	//-----------------------------------------
	void Awake () {
		instance = this;
		setupStart();
	}
	void Start () {
		waveIndex = 0;
	}
	
	public float getRunDistanceDisplay() {
		return _distance;
	}
	public float getDistance() {
		return (float) distance;
	}
	
	void Update () {
		if(OS_ForcesController.instance.commander!=null) {
			// The chunk index is offset by a quarter chunk, so with length 60 the commander enters
			// chunk 1 at y 45, three quarters up chunk 0.
			currentChunkIndex = (int)( (OS_ForcesController.instance.commander.transform.position.y+chunkLength*0.25f) / chunkLength);
			if(chunks.Count<currentChunkIndex+1) {			
				bool themeChanged = false;
				// The theme changes on every changeThemeEvery-th chunk; the reroll needs at least
				// two themes to end.
				if(currentChunkIndex > 0 && currentChunkIndex%changeThemeEvery==0) {
					themeChanged = true;
					int c = UnityEngine.Random.Range(0,chunkThemeInfo.Length);
					while(c==currentThemeIndex) {
						c = UnityEngine.Random.Range(0,chunkThemeInfo.Length);
					}
					currentThemeIndex = c;
				}
				genChunk(themeChanged);			
				clearOldChunks();
			}

			
			//check distance
			if(OS_ForcesController.instance.commander.transform.position.y>distance) {
				distance = OS_ForcesController.instance.commander.transform.position.y;
			}
			//lerp distance for view
			_distance = Mathf.Lerp(_distance ,(float)distance,Time.deltaTime*2);

			
		}
	}
	//only 2 chunk will be preserved
	private void clearOldChunks() {
		// Destroys the chunk two behind the current one; the destroyed chunk stays in the list.
		int xChunIndx = currentChunkIndex-2;
		if(xChunIndx>=0) {
			OS_Run_Chunk ch = chunks[xChunIndx];
			Destroy(ch.gameObject);
		}
	}
	
	private void setupStart() {		
		currentThemeIndex = 0;
		currentChunkIndex = 0;
		genChunk(false);
	}
	private void genChunk(bool themeChanged) {
		//execute unit to stop
		if(OS_ForcesController.instance.commander!=null) {
			// Lifts the commander's nav restriction; the new chunk sets it again once the
			// commander passes its base.
			OS_ForcesController.instance.commander.navAgent.shouldRestrict = false;
		}
		//force nav regen image
		if(PolyNav2D.current!=null) {
			Destroy(PolyNav2D.current.gameObject);
		}
		// Clearing current matters because each chunk's first Update generates whatever map
		// PolyNav2D.current then points to.
		PolyNav2D.current = null;
		
		//generate chunck
		OS_Run_Chunk r = ((GameObject) Instantiate(chunkThemeInfo[currentThemeIndex].chunkPrefab[UnityEngine.Random.Range(0,chunkThemeInfo[currentThemeIndex].chunkPrefab.Length)])).GetComponent<OS_Run_Chunk>();
		// Chunks stack upward, each placed at its index times chunkLength.
		r.transform.position = new Vector3(0,currentChunkIndex*chunkLength,0);
		chunks.Add(r);

		if(themeChanged) {
			GameObject e =  Instantiate(edgesBetweenTheme[UnityEngine.Random.Range(0,edgesBetweenTheme.Length)]) as GameObject;
			e.transform.parent = r.gameObject.transform;
			e.transform.localPosition = Vector3.zero;
		}
	}

	public OS_Run_Chunk current() {
		return chunks[chunks.Count-1];
	}
}
