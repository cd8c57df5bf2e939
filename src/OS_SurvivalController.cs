/*
 * Runs survival mode. After a level loads, it collects the enemy spawn dummies and starts a
 * two-state stack machine. The machine alternates between spawning a wave and idling until few
 * enough enemies remain. Each wave picks random squads allowed at the current wave index until its
 * unit quota is met. It then spawns them one by one at random dummies with randomized, clamped
 * levels. Enemy deaths raise the kill count, and losing the commander raises OnSurvivalGameOver.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


[System.Serializable]
public class OS_SurvivalWaveInfo
{
	
	
	/// <summary>
	/// The unit quota per wave; squads are added until their member counts reach or pass it.
	/// </summary>
	public int genCnt;
	/// <summary>
	/// Idling ends once the enemy count drops to this value or below.
	/// </summary>
	public int minCnt;
	public float genInterval;
	public float squadGenInterval;
	public int unitLevel;
	public int unitLevelRandom;
	
}

[System.Serializable]
public class OS_SurvivalEnemySquad
{
	public List<OS_LifeMover.ENEMY_UNIT_TYPE> members;
	/// <summary>
	/// A squad can only be picked once waveIndex reaches this value.
	/// </summary>
	public int minWaveIndex;
}

public class OS_SurvivalController : MonoBehaviour {
	public enum STATE
	{
		spawning,
		idleing
	}
	public static event System.Action<int> OnKillCntUpdated;
	public static event System.Action OnSurvivalGameOver;
	public List<OS_SurvivalEnemySquad> squads;
	public ObscuredInt killCnt = 0;

	public List<OS_DummyEnemy> spawnDummies;
	
	public static OS_SurvivalController instance;
	public List<OS_SurvivalWaveInfo> wavesInfo;
	private OS_SurvivalWaveInfo currentWave;
	public int waveIndex;
	
	private int enemyCnt;
	
	public delegate IEnumerator StateDelegator();
	
	protected StateDelegator fsm;
	private Stack<StateDelegator> stack;
	public STATE state;
	
	public List<OS_SurvivalEnemySquad> squadToGen;

	private void OnEnable()
	{
		OS_ForcesController.OnForceDestroyed += onForceDestroyed;
		OS_ForcesController.OnForceRemoved += onForceRemoved;
		OS_GameController.OnLoadLevelFinished += HandleOnLoadLevelFinished;
	}
	
	private void OnDisable()
	{
		OS_ForcesController.OnForceDestroyed -= onForceDestroyed;
		OS_ForcesController.OnForceRemoved -= onForceRemoved;
		OS_GameController.OnLoadLevelFinished -= HandleOnLoadLevelFinished;
	}
	
	
	void onForceRemoved(OS_LifeMover f)
	{
		checkSurvivalGameOver(f);
	}
	
	void onForceDestroyed(OS_LifeMover f)
	{
		if (f.forceSide == OS_LifeMover.FORCE_SIDE.enemy)
		{
			killCnt ++;
			if (OnKillCntUpdated != null)
			{
				OnKillCntUpdated(killCnt);
			}
		}
		
		checkSurvivalGameOver(f);		
	}
	

	void checkSurvivalGameOver(OS_LifeMover f)
	{
		// Fires on any loss once the commander is gone, and also when the lost force is the
		// commander itself.
		if (OS_ForcesController.instance.commander == null || OS_ForcesController.instance.commander.GetComponent<OS_LifeMover>() == f)
		{
			if (OnSurvivalGameOver != null)
			{
				OnSurvivalGameOver();
			}
		}
	}	
	
	void Awake()
	{
		 instance = this;	
	}
	
	
	void HandleOnLoadLevelFinished ()
	{
		// Each load restarts from the first wave.
		waveIndex = 0;
		setSpawnLocations();
		StartCoroutine(StartFSM(State_Spawn));
	}

	void setSpawnLocations()
	{
		OS_SurvivalSpawnLocations location = FindObjectOfType<OS_SurvivalSpawnLocations>();
		if (location != null)
		{
			spawnDummies = new List<OS_DummyEnemy>();
			OS_DummyEnemy[] lds = location.GetComponentsInChildren<OS_DummyEnemy>();
			foreach (OS_DummyEnemy item in lds)
			{
				spawnDummies.Add(item);
			}
		}
	}
	
	private int getSquadIndex()
	{
		int index = Random.Range(0, squads.Count);
		
		// At least one squad must have minWaveIndex at or below waveIndex, because draws repeat
		// until one qualifies.
		while (squads[index].minWaveIndex > waveIndex)
		{
			index = Random.Range(0, squads.Count);
		}
		
		return index;
	}
	
	IEnumerator spawn()
	{
		foreach (OS_SurvivalEnemySquad squad in squadToGen)
		{
			// Each squad comes from one randomly chosen dummy, which is reused as a template and
			// overwritten for each member.
			OS_DummyEnemy dummy = spawnDummies[Random.Range(0, spawnDummies.Count)];
			foreach (OS_LifeMover.ENEMY_UNIT_TYPE eType in squad.members)
			{
				dummy.enemyUnitType = eType;
				// Example: unitLevel 4 and unitLevelRandom 3 draw 0 to 2 from the integer
				// Random.Range, whose maximum is excluded. That gives levels 2 to 4, each clamped
				// to 0..6.
				dummy.unitLevel.aAttackPowerLevel = Mathf.Clamp(currentWave.unitLevel - Random.Range(0, currentWave.unitLevelRandom), 0, 6);
				dummy.unitLevel.aAttackRangeLevel = Mathf.Clamp(currentWave.unitLevel - Random.Range(0, currentWave.unitLevelRandom), 0, 6);
				dummy.unitLevel.aDeffenseLevel = Mathf.Clamp(currentWave.unitLevel - Random.Range(0, currentWave.unitLevelRandom), 0, 6);
				dummy.unitLevel.aMovingSpeedLevel = Mathf.Clamp(currentWave.unitLevel - Random.Range(0, currentWave.unitLevelRandom), 0, 6);
				dummy.unitLevel.aFireSpeedLevel = Mathf.Clamp(currentWave.unitLevel - Random.Range(0, currentWave.unitLevelRandom), 0, 6);

				GameObject leaderEnemy = OS_SpawnManager.instance.doEnemySpawn(eType, dummy);
				
				OS_Follower f = leaderEnemy.GetComponent<OS_Follower>();
				// Every survival enemy is flagged as a boss group member.
				f.GetComponent<OS_StackFSM>().isInBossGroup = true;
				yield return new WaitForSeconds(currentWave.genInterval);
			}
			
			//squad 한 번 생성.
			yield return new WaitForSeconds(currentWave.squadGenInterval);
		}
	}

	public IEnumerator StartFSM(StateDelegator initialState) {
	    stack = new Stack<StateDelegator>();
	    pushState(initialState);
		
	    fsm = getCurrentState();
	    while (fsm != null) 
		{
	    	// Each state runs to its end before the top of the stack is read again.
	    	yield return StartCoroutine(fsm());
			fsm = getCurrentState();
	    }
	}
	
	public void popState() 
	{
	    stack.Pop();
	}
	
	public void pushState(StateDelegator state) 
	{
		//don't allow stacking same consequential state
		if (getCurrentState() != state)
	    	stack.Push(state);
	}
	public StateDelegator getCurrentState()
	{
		return stack.Count > 0 ? stack.Peek() : null;
	}	
	
	//# generate squads to spawn
	private void pickSquads()
	{
		squadToGen = new List<OS_SurvivalEnemySquad>();
		
		
		int cnt = currentWave.genCnt;
		while (cnt > 0)
		{
			int index = getSquadIndex();
			OS_SurvivalEnemySquad squad = squads[index];
			squadToGen.Add(squad);
			// Example: genCnt 5 with three-member squads takes two squads (5 to 2 to -1), so six
			// units spawn.
			cnt -= squad.members.Count;
		}
	}
	
	IEnumerator State_Spawn()
	{
		state = STATE.spawning;
		print(state);
		while (true)
		{
			currentWave = wavesInfo[waveIndex];
			pickSquads();
			yield return StartCoroutine(spawn());
			waveIndex++;
			// Once past the last wave, that wave's settings repeat.
			if (waveIndex >= wavesInfo.Count)
				waveIndex = wavesInfo.Count - 1;
			// The state ends right after pushing, and StartFSM then runs State_Ideling from the
			// top of the stack.
			pushState(State_Ideling);
			yield break;
		}
	}
	
	IEnumerator State_Ideling()
	{
		state = STATE.idleing;
		
		print(state);
		
		while (true)
		{
			if (min_number_reached())
			{
				pushState(State_Spawn);
				yield break;
			}
			// Checks the enemy count once per frame.
			yield return 0;
		}
	}
	
	private bool max_number_reached()
	{
		return OS_ForcesController.instance.enemiesCount() >= 10;
	}
	
	private bool min_number_reached()
	{
		return OS_ForcesController.instance.enemiesCount() <= currentWave.minCnt;
	}
}
