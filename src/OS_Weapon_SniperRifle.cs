using UnityEngine;

/// <summary>
/// Os weapon_ sniper rifle. 조준 - 발사 - 재장전 -> 반복
/// </summary>
public class OS_Weapon_SniperRifle : OS_Weapon {

    /// <summary>
    /// Aim time in seconds with the laser guide shown before the bullet leaves.
    /// </summary>
    public float cooltimeBeforShot;              // 발사 전 조준. LASER
    public GameObject laserGuide = null;

    private float coolTimeBeforShotTimer = 0.0f;

    /// <summary>
    /// True while aiming; blocks a new interval cycle until the shot fires.
    /// </summary>
    private bool isSniperSHot = false;

    public OS_FSM_Sniper fsm_sniper = null;

    override public void Start () {
        isSniperSHot = false;
        laserGuide.SetActive(false);
        base.Start();
    }

	// Update is called once per frame
	override public void Update () {
		if(canFire)
		{
        elapsed += Time.deltaTime;

			//발사 준비가 끝난 시점. 어느 인터벌 이상 지나야 새로 발사 시킴
			if(!isSniperSHot && elapsed > interval) 
			{
                // Next interval is interval_max plus a random extra up to intervalRandom, e.g. 2 +
                // 0..0.5 gives 2 to 2.5 s.
                interval = interval_max + UnityEngine.Random.Range(0, intervalRandom);
                elapsed = 0;

                //클릭 했을 때 지향성 무기 시/전차 무기 발사 준비 시점 탭에 대한 로직처리 
                if (weaponType == WEAPON_TYPE.directional)
                {
                    this.coolTimeBeforShotTimer = this.cooltimeBeforShot;
                    this.laserGuide.SetActive(true);

                    this.isSniperSHot = true;
                    // Tells the sniper FSM how long aiming lasts.
                    this.fsm_sniper.onNeedLockRation(cooltimeBeforShot);
                }
			}

            //발사 전 준비 시간 체크. 인터벌과 발사 전 대기시간 모두 지나면 발사 시킴.
            if (this.isSniperSHot)
            {
                this.coolTimeBeforShotTimer-= Time.deltaTime;

                if(this.coolTimeBeforShotTimer <= 0.0f)
                {
                    this.isSniperSHot = false;
                    this.laserGuide.SetActive(false);
                    // Bullet comes from the pool at the rifle's position and rotation.
                    GameObject bulletTrans = ObjectPoolController.Instantiate(bulletPrefab, transform.position, transform.rotation);
                    bulletTrans.transform.parent = bulletContainer;

                    OS_Bullet bullet = bulletTrans.GetComponent<OS_Bullet>();

                    // The bullet carries the shooter's attack level and mover for later use.
                    bullet.hostUnitAttackPowerLevel = lifeMover.unitLevel.aAttackPowerLevel;
                    bullet.hostMover = lifeMover;

                    if (muzzle_fire_animator)
                    {
                        muzzle_fire_animator.SetTrigger("fire");
                    }

                    if (sfx_fire != string.Empty)
                    {
                        AudioController.Play(sfx_fire);
                    }

                    if (fx_ActiveParticleSystem.Length > 0)
                    {
                        setFxActive();
                    }

                    if (triggerEffect)
                        triggerFX();
                }
            }
		}

        // Effect timers run even when canFire is false, so muzzle effects still turn off.
        if (fx_elpasedTimer > 0)
        {
            fx_elpasedTimer -= Time.deltaTime;
            if (fx_elpasedTimer <= 0)
            {
                foreach (ParticleSystem t in fx_ActiveParticleSystem)
                {
                    t.enableEmission = false;
                }
            }
        }

        if (fx_triggerFxTimer > 0)
        {
            fx_triggerFxTimer -= Time.deltaTime;
            if (fx_triggerFxTimer <= 0)
            {
                triggerEffect.SetActive(false);
            }
        }
	}
}
