/*
 * Drives one mole hole as a state machine that Update advances each frame. From down it picks ally
 * or enemy by difficulty, spawns the matching character under char_parent and waits in ready.
 * Callers move it on with shoot, hit and doStun, which set fire_* states. On the next frame Update
 * turns each of these into the real state, sets animator triggers and resets timers. Timers then
 * carry going_up to up, up to going_down, and hit or stun back toward down, where a new character
 * is spawned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BD_WA_Hole : MonoBehaviour {

    public STATE state;
    public SIDE side;


	private Animator animator;
	
	public List<PoolableObject> mole_characters;
	public List<PoolableObject> mole_enemies;
	public Transform char_parent;
	
	/// <summary>
	/// goingUpTimeMax, goingDownTimeMax, hitTimeMax and stunTimeMax are seconds compared against
	/// the per-state timers in Update.
	/// </summary>
	public float goingUpTimeMax;
	public float upTimeMax;
	public float goingDownTimeMax;
	public float hitTimeMax;
	public float stunTimeMax;
	
	public PoolableObject mole_character;
	/// <summary>
	/// Range in seconds for how long a mole stays up; Start overwrites it by difficulty.
	/// </summary>
	public float upTImeRndMin;
	public float upTimeRndMax;


    private float goingUpTime;
    private float upTime;
    private float goingDownTime;
	private float hitTime;
	private float stunTime;

	private void Awake() {
		animator = GetComponent<Animator>();
	}
	
	public void OnEnable() {
		
	}
	
	public void OnDisable() {
		
	}

	// Use this for initialization
	private void Start () {
		// Starting in down makes the first Update spawn a character. Easy, normal and hard then
		// set up-time ranges of 1.4–2.0, 0.8–1.2 and 0.4–0.8 seconds; any other difficulty keeps
		// the inspector values.
		state = STATE.down;

		//-set speeds
		if(BD_LevelManager.instance.difficulty == BD_LevelManager.DIFFICULITY.easy) {
			upTImeRndMin = 1.4f;
			upTimeRndMax = 2.0f;
		} else if(BD_LevelManager.instance.difficulty == BD_LevelManager.DIFFICULITY.normal) {
			upTImeRndMin = 0.8f;
			upTimeRndMax = 1.2f;	
		} else if(BD_LevelManager.instance.difficulty == BD_LevelManager.DIFFICULITY.hard) {
			upTImeRndMin = 0.4f;
			upTimeRndMax = 0.8f;			
		}//-speeds
	}
	
    void decideSide ()
    {
		float rnd = UnityEngine.Random.value;
		float percRndSide_ally = 0;
		
		switch (BD_LevelManager.instance.difficulty) {
			case BD_LevelManager.DIFFICULITY.easy: 
				percRndSide_ally = 0.15F;
				break;
			case BD_LevelManager.DIFFICULITY.normal: 
				percRndSide_ally = 0.28F;
				break;
			case BD_LevelManager.DIFFICULITY.hard: 
				percRndSide_ally = 0.40F;
				break;
			default:
				percRndSide_ally = 0.15F;
				break;
		}
		// Example: on normal, rnd 0.2 gives ally and rnd 0.5 gives enemy, so about 28% of moles
		// are allies.
		side = (rnd < percRndSide_ally)? SIDE.ally : SIDE.enemy;
    }
	// Update is called once per frame
	private void Update () {
        if (this.state == STATE.down)
        {
			//-Clear old..
			if(mole_character != null) {
				// The previous character is removed through the pool controller before a new one
				// is created.
				ObjectPoolController.Destroy(mole_character.gameObject);
			}
       		decideSide();
			// Enemies always use the first enemy prefab, while allies use the player's selected
			// character.
			if(side == SIDE.enemy) {
				mole_character = BRANELORSysUtil.createCenteredChild<PoolableObject>(char_parent, mole_enemies[0].gameObject);
			} else if(side == SIDE.ally) {
				mole_character = BRANELORSysUtil.createCenteredChild<PoolableObject>(char_parent, mole_characters[BD_PlayerController.instance.selectedChracterIndex].gameObject);
			}
			this.state = STATE.ready;
        }
        else if (this.state == STATE.ready)
        {
                
        }
        else if (this.state == STATE.fire_going_up)
        {
		    this.state = STATE.going_up;
			this.animator.SetTrigger("up");
                
			mole_character.GetComponent<BD_MoleCharacter>().onReady();
                
			this.goingUpTime = 0;
                
			if (this.side == SIDE.enemy)
			{
				AudioController.Play("sfx_showup");
			}
        }
        else if (this.state == STATE.going_up)
        {
			this.goingUpTime += Time.deltaTime;
			if (this.goingUpTime > this.goingUpTimeMax)
			{
				this.state = STATE.up;
				this.upTime = 0;
			}
        }
        else if (this.state == STATE.up)
		{
			this.upTime += Time.deltaTime;
			// A new random threshold is drawn every frame instead of once per rise. On hard, the
			// mole goes down somewhere between about 0.4 and 0.8 seconds.
			if (this.upTime > UnityEngine.Random.Range(upTImeRndMin, upTimeRndMax))
			{
				this.state = STATE.going_down;
				this.goingDownTime = 0;
				this.animator.SetTrigger("down");
			}

                
        }
        else if (this.state == STATE.going_down)
        {
			this.goingDownTime += Time.deltaTime;
			if (this.goingDownTime > this.goingDownTimeMax)
			{
					this.state = STATE.down;
			}

        }
        else if (this.state == STATE.fire_hit)
        {
			this.state = STATE.hit;
			this.animator.SetTrigger("hit");
			this.hitTime = 0;
                
			if (this.side == SIDE.enemy)
			{
					mole_character.GetComponent<BD_MoleCharacter>().onHitGood();
			}
			else if (this.side == SIDE.ally)
			{
					
					mole_character.GetComponent<BD_MoleCharacter>().onHitBad();
				}
			}
			else if (this.state == STATE.fire_stun)
			{
				// A stun only resets its timer here; no animator trigger is set until the stun
				// ends and the mole goes down.
				this.state = STATE.stun;
				this.stunTime = 0;
			}
        else if (this.state == STATE.stun)
        {
			this.stunTime += Time.deltaTime;
			if (this.stunTime > this.stunTimeMax)
					{
				this.state = STATE.going_down;
				this.goingDownTime = 0;
				this.animator.SetTrigger("down");
			}
        }
        else if (this.state == STATE.hit)
        {
			this.hitTime += Time.deltaTime;
			if (this.hitTime > this.hitTimeMax)
			{
					this.state = STATE.down;
			}
                
        }
        	
	}
	
	public void doStun ()
	{
		// Only an enemy that is rising, up or sinking can be stunned. It plays the bad-hit
		// reaction and stays for stunTimeMax before going down.
		if (this.side == SIDE.enemy)
        {
			if (this.state == STATE.going_up
				|| this.state == STATE.up
				|| this.state == STATE.going_down)
			{
				
				print("doStun");
				mole_character.GetComponent<BD_MoleCharacter>().onHitBad();
				
				this.state = STATE.fire_stun;
			}
				
		}
  	}
	
	public bool isReady ()
	{
		return (this.state == STATE.ready);
	}
	
	public bool isHittable ()
	{
		// Only a fully risen mole counts as hittable; hit itself does not check this.
		return (this.state == STATE.up);
	}
	
	public void hit ()
	{
		this.state = STATE.fire_hit;
	}
	
	public void shoot ()
	{
		this.state = STATE.fire_going_up;
	}

	public enum SIDE
	{
        enemy,
        ally
	}

    public enum STATE
    {
        down,
        ready,
        fire_going_up,
        going_up,
        up,
        going_down,
        fire_hit,
        hit,
		fire_stun,
		stun
    }
}
