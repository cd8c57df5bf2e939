/*
 * Steering-based movement for units. Each Update clears steering, then doDrive adds seek toward
 * TargetPosition and optional wall avoidance. updateMove then truncates and divides by mass,
 * smooths, integrates Velocity, moves and rotates the object. When a PolyNavAgent is present, none
 * of that integration runs; only the animator speed is fed from the agent. The TargetPosition
 * setter forwards the destination to that agent.
 */
using System;
using UnityEngine;

[Serializable]
public class SeekInfo
{
	public float slowRadius;

	public float fleeDistance;
}

[Serializable]
public class SteeringInfo
{
	public float maxSteeringForce;

	public float max_speed;

	public float mass;

	public bool lerpRotation;

	public float lerpRotationSpeed;
}

public class OS_Mover : MonoBehaviour
{
	public enum FORCE_SIDE
	{
		alley,
		/// <summary>
		/// ally is an alias with the same value as alley.
		/// </summary>
		enemy, ally = alley
	}

	/// <summary>
	/// Writing this field directly skips the navAgent update done by TargetPosition.
	/// </summary>
	public Vector3 _targetPosition;

	public SteeringInfo steeringInfo;

	public SeekInfo seekInfo;

	public Vector3 steering;

	public Animator anim;

	private Vector3 desired_velocity;

	protected float distance;

	private int avoidCollisionLayerMask;
	
	public PolyNavAgent navAgent;

	private Vector3 ahead;

	public bool canAvoidCollision;

	public float maxCollisionAvoidForce;

	private Vector3 targetVelocity;

	public Vector3 TargetPosition
	{
		get
		{
			return this._targetPosition;
		}
		set
		{
			this._targetPosition = value;
			if (this.navAgent != null)
			{
				this.navAgent.SetDestination(this._targetPosition);
			}
		}
	}

	public Vector3 Velocity
	{
		get;
		set;
	}

	public float Speed
	{
		get;
		set;
	}

	public bool StandStill
	{
		get;
		set;
	}

	public bool LockSteering
	{
		get;
		set;
	}

	public virtual void Awake()
	{
		this.navAgent = base.GetComponent<PolyNavAgent>();
	}

	public virtual void Start()
	{
		// The mask contains only the WALL layer, so avoidance rays ignore everything else.
		this.avoidCollisionLayerMask = (1 << LayerMask.NameToLayer("WALL"));
		this.Speed = this.steeringInfo.max_speed;
		this.LockSteering = false;
		this.StandStill = false;
		this.distance = 0f;
		this.desired_velocity = Vector3.zero;
	}

	protected void Update()
	{
		this.steering = Vector3.zero;
		this.doDrive();
		this.updateMove();
	}

	private Vector3 currentSteering;

	/// <summary>
	/// distance holds the squared distance. With max_speed 6, arrival_radius 2 and squared distance
	/// 1, the desired speed is 6 / 3 × (1 / 2) = 1. Below squared distance 0.1, the mover stops
	/// outright.
	/// </summary>
	protected Vector3 seek(Vector3 targetPosition, float arrival_radius)
	{
		this.desired_velocity = targetPosition - base.transform.position;
		this.distance = desired_velocity.sqrMagnitude;
		if (distance < arrival_radius * arrival_radius)
		{
			if (this.distance < 0.1f)
			{
				this.currentSteering = Vector3.zero;
				this.Velocity = Vector3.zero;
				return Vector3.zero;
			}
			this.desired_velocity = this.desired_velocity.normalized * this.steeringInfo.max_speed / 3f * (this.distance / arrival_radius);
		}
		else
		{
			this.desired_velocity = this.desired_velocity.normalized * this.steeringInfo.max_speed;
		}
		// Returned steering is the desired velocity minus the current Velocity, so matching
		// velocities produce zero force.
		return this.desired_velocity - this.Velocity;
	}

	/// <summary>
	/// Returns full-speed velocity directly away from the point, minus the current Velocity.
	/// </summary>
	protected Vector3 flee(Vector3 targetPosition)
	{
		this.desired_velocity = base.transform.position - targetPosition;
		this.distance = desired_velocity.sqrMagnitude;
		if (distance < seekInfo.fleeDistance * seekInfo.fleeDistance)
		{
			this.desired_velocity = this.desired_velocity.normalized * this.steeringInfo.max_speed;
		}
		else
		{
			this.desired_velocity = this.desired_velocity.normalized * this.steeringInfo.max_speed;
		}
		return this.desired_velocity - this.Velocity;
	}

	protected Vector3 collisionAvoidance()
	{
		if (this.StandStill)
		{
			return Vector3.zero;
		}
		// Nearly stopped movers (squared speed under 0.15) skip avoidance.
		if (this.Velocity.sqrMagnitude < 0.15f)
		{
			return Vector3.zero;
		}
		// The look-ahead vector has length 2. The blocking test uses 2.0, and the side probes
		// reach 2.5.
		this.ahead = this.Velocity.normalized * 2f;
		RaycastHit2D hit = Physics2D.Raycast(base.transform.position, this.ahead, 2.0f, this.avoidCollisionLayerMask);
		if (hit.collider != null)
		{
			int avoidAngle = 0;
			int i = 0;
			// Probes alternate right then left in 6 degree steps up to 174 degrees and take the
			// first clear direction. Steering stays zero if all are blocked or if the first probe
			// at 0 degrees is clear, because avoidAngle stays 0.
			while (i < 180)
			{
				hit = Physics2D.Raycast(base.transform.position, Quaternion.AngleAxis((float)-i, Vector3.forward) * this.ahead,
				                        2.5f, this.avoidCollisionLayerMask);
				if (hit.collider != null)
				{
				}
				if (hit.collider == null)
				{
					avoidAngle = -i;
					break;
				}
				hit = Physics2D.Raycast(base.transform.position, Quaternion.AngleAxis((float)i, Vector3.forward) * this.ahead,
				                        2.5f, this.avoidCollisionLayerMask);
				if (hit.collider == null)
				{
					avoidAngle = i;
					break;
				}
				i += 6;
			}
			if (avoidAngle != 0)
			{
				// The push is the rotated look-ahead minus the original, normalized and scaled to
				// maxCollisionAvoidForce.
				Vector3 steer = Quaternion.AngleAxis((float)avoidAngle, Vector3.forward) * this.ahead - this.ahead;
				return new Vector3(steer.x, steer.y, 0f).normalized * this.maxCollisionAvoidForce;
			}
			return Vector3.zero;
		}
		else
		{
			return Vector3.zero;
		}
	}

	public virtual void doDrive()
	{
		this.steering += this.seek(this.TargetPosition, this.seekInfo.slowRadius);
		if (this.canAvoidCollision)
		{
			this.steering += this.collisionAvoidance();
		}
	}

	private void updateMove()
	{
		if (this.navAgent == null)
		{
			// Steering is capped at maxSteeringForce before division by mass, so a larger mass
			// gives weaker acceleration.
			this.steering = this.truncate(this.steering, this.steeringInfo.maxSteeringForce);
			this.steering /= this.steeringInfo.mass;
			if (this.StandStill)
			{
				this.Velocity = Vector3.zero;
			}
			// Steering is eased in at 7 × deltaTime per frame, about 0.12 at 60 fps, which smooths
			// sudden changes.
			this.currentSteering = Vector3.Lerp(this.currentSteering, this.steering, Time.deltaTime * 7f);
			// Under LockSteering no steering is added, but the existing Velocity is kept and still
			// capped at max_speed.
			this.Velocity = this.truncate(this.Velocity + ((!this.LockSteering) ? this.currentSteering : Vector3.zero), this.steeringInfo.max_speed);
			
			if (!this.StandStill)
			{
				base.transform.Translate(Velocity * Time.deltaTime, Space.World);
			}
			
			if (!this.LockSteering)
			{
				// Rotation faces the velocity only while moving and unlocked, so a stopped unit
				// keeps its last heading.
				if (this.Velocity.sqrMagnitude > 0f)
				{
					if (this.steeringInfo.lerpRotation)
					{
						base.transform.rotation = Quaternion.Lerp(base.transform.rotation, Quaternion.Euler(0f, 0f,
						                                                                                    Mathf.Atan2(this.Velocity.y, this.Velocity.x) * 57.29578f), Time.deltaTime * this.steeringInfo.lerpRotationSpeed);
					}
					else
					{
						base.transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(this.Velocity.y, this.Velocity.x) * 57.29578f);
					}
				}
			}
			if (this.anim != null)
			{
				this.anim.SetFloat("velocity", this.Velocity.magnitude);
			}
		}
		else if (this.anim != null)
		{
			this.anim.SetFloat("velocity", this.navAgent.currentSpeed);
		}
	}

	/// <summary>
	/// Vectors shorter than max pass through unchanged. Longer ones keep their direction at length
	/// max: (6, 8) with max 5 becomes (3, 4).
	/// </summary>
	private Vector3 truncate(Vector3 vector, float max)
	{
		if (vector.sqrMagnitude < max * max)
		{
			return vector;
		}
		else
		{
			return vector.normalized * max;
		}
	}

	/// <summary>
	/// Editor debug rays for velocity, desired direction, steering and look-ahead, plus an icon
	/// while StandStill.
	/// </summary>
	public void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Vector3 a = base.transform.TransformDirection(this.Velocity * 5f);
		Gizmos.DrawRay(base.transform.position, this.Velocity);
		Gizmos.color = new Color(1f, 1f, 1f, 0.5f);
		Gizmos.DrawRay(base.transform.position, this.desired_velocity.normalized);
		Gizmos.color = Color.yellow;
		Gizmos.DrawRay(base.transform.position, this.steering);
		Gizmos.color = Color.magenta;
		Gizmos.DrawRay(base.transform.position, this.Velocity.normalized * 2f);
		Gizmos.color = Color.green;
		Gizmos.DrawRay(base.transform.position, this.ahead * 2.5f);
		if (this.StandStill)
		{
			Gizmos.color = Color.green;
			Gizmos.DrawIcon(base.transform.position, "Refresh-icon.png");
		}
		else
		{
		}
	}
}
