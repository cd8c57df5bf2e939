using UnityEngine;

/// <summary>
/// A shot moving along its own right axis. It dies when it hits a unit (the unit calls Kill) or
/// when its life time runs out. Pooled: every activation starts it afresh.
/// </summary>
public class OS_Bullet : MonoBehaviour
{
	public string damageID;

	public float speed;

	public float lifeTime;

	public SpriteRenderer sprite;

	// Set by the weapon that fires it.
	[System.NonSerialized] public Transform attackTarget;
	[System.NonSerialized] public OS_LifeMover hostMover;
	[System.NonSerialized] public int hostUnitAttackPowerLevel;
	[System.NonSerialized] public OS_LifeMover.HEIGHT_LEVEL targetHeightLevel;
	[System.NonSerialized] public OS_LifeMover.HEIGHT_LEVEL fromHeightLevel;

	protected float elapsed;

	protected Vector3 velocity;

	protected bool isDestroyed;

	protected void OnEnable()
	{
		this.elapsed = 0f;
		this.isDestroyed = false;
		if (this.sprite != null)
		{
			this.sprite.gameObject.SetActive(true);
		}
	}

	protected void Start()
	{
		// Weapons turn the bullet toward its target, so it flies along its local x.
		this.velocity = Vector3.right;
	}

	protected virtual void Update()
	{
		this.elapsed += Time.deltaTime;
		if (!this.isDestroyed && this.elapsed > this.lifeTime)
		{
			this.Kill();
		}
	}

	// Movement runs in the physics step, so the trigger test sees the new position.
	protected void FixedUpdate()
	{
		this.doMove();
	}

	public virtual void doMove()
	{
		if (this.isDestroyed)
		{
			return;
		}
		base.transform.Translate(this.velocity * this.speed * Time.deltaTime);
	}

	public virtual void Kill()
	{
		this.isDestroyed = true;
		ObjectPoolController.Destroy(base.gameObject);
	}
}
