/*
 * A coin that, after a short delay, is pulled toward its target while inside the magnet radius and
 * is picked once within 0.1 units. It then shows a pick effect and returns to the object pool
 * after destroyTime seconds. shoot gives it a random drift and speed and marks it alive; without
 * that call the coin only counts down to removal.
 */
using UnityEngine;

public class BD_StarCoinBullet : MonoBehaviour {

	public Transform target;
	/*
	 * the entire starcoin sequence.
	 */
	 
	float delayTimer;
	public float delay = 0.75f;	//delay before velocity affect HomingMissile
	float distanceToCharacter;
	float force;
	public float magnetRadius;
	public Vector3 initialVeclocity;
	public Vector3 velocity;
	public float speed;
	public GameObject fxPick;
	public Transform starCoin;
	public TrailRenderer trailRenderer;
	public float descreaseSpeed;
	public float destroyTime;
	private bool alive;
	float destroyTimer;
	// Use this for initialization
	void Start () {
		delayTimer = delay;
		destroyTimer = destroyTime;
		fxPick.SetActive(false);
		starCoin.gameObject.SetActive(true);

	}

	void Awake(){
		//reset position
		starCoin.localPosition = Vector3.one;
		trailRenderer.enabled = true;
		// A time of -1 marks a trail that has just been enabled; Update swaps it to 0.5 on the
		// next in-range frame.
		trailRenderer.time = -1;
	}

	public void shoot(){
		initialVeclocity = new Vector3(Random.Range(-5f,5f), Random.Range(-5f,5f), 0);
		speed = Random.Range(1.4f, 2.8f);
		starCoin.transform.localPosition = Vector3.zero;
		alive = true;
	}


	void Update () {

		if(delayTimer > 0)
			delayTimer -= Time.deltaTime;

		if(delayTimer <= 0){
			distanceToCharacter = Vector3.Distance(target.transform.position, transform.position);
			if(distanceToCharacter < magnetRadius){
				// Pull grows as the coin nears: with a radius of 10, a distance of 3 gives force
				// 7, so the pull is 49 times the offset times speed. At distance 9.5 the force is
				// clamped up to 2.
				force = Mathf.Clamp(magnetRadius - distanceToCharacter, 2,16);
				velocity = initialVeclocity +  new Vector3( (target.position.x-transform.position.x) * force*force * speed,
				                           (target.position.y-transform.position.y) *force*force* speed,0);
						// Translate moves in local space by default. After the move, both drift
						// components drop by descreaseSpeed and are clamped to 0..100, so a
						// negative component becomes 0 on the first in-range frame.
						transform.Translate(velocity * Time.deltaTime);
				if(trailRenderer != null && trailRenderer.enabled  && trailRenderer.time == -1){
					trailRenderer.time = 0.5f;
				}
				else if(trailRenderer != null && !trailRenderer.enabled){
					trailRenderer.time = -1;
					trailRenderer.enabled =true;
				}

				//descrease initial 
				initialVeclocity = new Vector3(Mathf.Clamp(initialVeclocity.x-descreaseSpeed,0,100), Mathf.Clamp(initialVeclocity.y-descreaseSpeed,0,100),0);
			}
			else{
				if(trailRenderer != null &&  trailRenderer.enabled){
					trailRenderer.enabled = false;
				}
			}
		}

		if(alive && delayTimer <= 0 && distanceToCharacter < 0.1f){
			this.alive = false;
			trailRenderer.enabled = false;
			fxPick.SetActive(true);
			starCoin.gameObject.SetActive(false);

		}

		//wait for destory
		if(!alive){
			destroyTimer -= Time.deltaTime;
			if(destroyTimer <= 0){
				ObjectPoolController.Destroy(this.gameObject);
			}
		}
	}
}
