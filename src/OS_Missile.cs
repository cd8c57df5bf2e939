/*
 * A homing missile bullet. Update ages it, kills it after lifeTime, and picks the furthest enemy
 * within missileRange whenever it has no target. doMove moves it along its local velocity and
 * gradually turns it toward the target. Kill hides the sprite, stops the trails, spawns an
 * explosion and returns the object to the pool one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OS_Missile : OS_Bullet
{
	public ParticleSystem fx_trail;

	public TrailRenderer trail_renderer;

	private Transform _target;

	private float trail_time;

	private float targetAngle;

	private float currentDist;

	/// <summary>
	/// Holds squared distances, like currentDist.
	/// </summary>
	private float longestDistance = float.PositiveInfinity;

	public float missileRange = 12f;

	private new void Start()
	{
		base.Start();
		// The renderer's configured trail time is cached once, for OnPoolableObjectActivated to
		// restore.
		if (trail_time <= 0f && trail_renderer != null)
		{
            trail_time = trail_renderer.time;
		}
		base.StartCoroutine(this.coEnableTrail());
	}

	private IEnumerator OnPoolableObjectActivated()
	{
	    if (trail_renderer)
	    {
            // The trail time is held at −1 for one frame before the cached time is put back.
            trail_renderer.time = -1f;
            yield return null;
            trail_renderer.time = trail_time;
	    }
	}

	private IEnumerator coEnableTrail()
	{
		if (fx_trail)
		{
            // The particle trail is cleared and emission stays off for one frame, then emission
            // resumes.
            fx_trail.particleSystem.Clear();
			fx_trail.enableEmission = false;
		}
		yield return null;
		if (fx_trail)
		{
			fx_trail.enableEmission = true;
		}
	}

	public void setTarget(Transform target)
	{
		this._target = target;
	}

	protected override void Update()
	{
		this.elapsed += Time.deltaTime;
		if (!this.isDestroyed && this.elapsed > this.lifeTime)
		{
			this.Kill();
		}
		else if (this._target == null)
		{
			// A new target is only chosen when there is none. Once set, it is kept until it
			// becomes null.
			this._target = this.getFurthestEnemy();
		}
	}

	public override void doMove()
	{
		if (this.isDestroyed)
		{
			return;
		}
		// Translate defaults to local space, so rotating the transform below changes the direction
		// of travel.
		base.transform.Translate(this.velocity * Time.deltaTime * this.speed);
		if (this._target != null)
		{
			// 57.29578 converts radians to degrees. The heading eases toward the target at 3 ×
			// deltaTime per frame.
			this.targetAngle = Mathf.Atan2(this._target.position.y - base.transform.position.y, this._target.position.x - base.transform.position.x) * 57.29578f;
			base.transform.rotation = Quaternion.Euler(0f, 0f, Mathf.LerpAngle(base.transform.rotation.eulerAngles.z, this.targetAngle, Time.deltaTime * 3f));
		}
	}

	private void doKill()
	{
		ObjectPoolController.Destroy(base.gameObject);
	}

	private Transform getFurthestEnemy()
	{
		this.currentDist = 0f;
		this.longestDistance = float.NegativeInfinity;
		Transform result = null;
		using (List<Transform>.Enumerator enumerator = OS_GameController.instance.enemyContainer.GetEnumerator())
		{
            while (enumerator.MoveNext())
			{
				Transform current = enumerator.Current;
				this.currentDist = (current.position - base.transform.position).sqrMagnitude;
                // Squared range is 144 for range 12. With enemies at distances 5, 10 and 13, the
                // one at 10 is chosen: furthest but still in range.
                if (currentDist < missileRange * missileRange && currentDist > longestDistance)
				{
					this.longestDistance = this.currentDist;
					result = current;
				}
			}
		}
		return result;
	}

	public override void Kill()
	{
		this.isDestroyed = true;
        this.sprite.gameObject.SetActive(false);

        if (fx_trail) fx_trail.enableEmission = false;
        if (trail_renderer) trail_renderer.time = 0;

		OS_EffectManager.instance.genFxMissileExplosion(base.transform.position);
		// isDestroyed stops doMove immediately. The pooled object is released after 1 s so the
		// explosion can play.
		Invoke("doKill", 1f);
	}
}
