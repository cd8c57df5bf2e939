using UnityEngine;

public class RubbleCreator : MonoBehaviour {
	
	// Use this for initialization
	public Rigidbody bits;
	public bool useUp;
	public float vel = 20;
	public float up = 20;
	public int amount = 20;
	public int amountRandom = 5;
	
	void Start () 
	{
		CreateObject();
	}
	
	
	void CreateObject()
	{
		//pieces that will be created
		
		amount = amount + (UnityEngine.Random.Range(-amountRandom, amountRandom));
		
		// amount changes on every call. 20 ± 5 yields 15 to 24, because Random.Range with ints
		// excludes the maximum.
		for (int i = 0; i < amount; i++)
		{
			GameObject temp;
			
			//create the pieces (instantiate) and assign them to the temp 
			temp = Instantiate(bits.gameObject, transform.position, transform.rotation) as GameObject;
			
			float x = UnityEngine.Random.Range(-vel, vel);
			float y = UnityEngine.Random.Range(5, up);
			float z = UnityEngine.Random.Range(-vel, vel);
			
			if(useUp){
				// With useUp the pieces always rise, between half of up and up. The velocity is
				// turned from local to world space.
				temp.rigidbody.velocity = transform.TransformDirection(x, UnityEngine.Random.Range(up/2, up), z);
			}else{
				// Otherwise the vertical speed can point either way, from −up to up.
				temp.rigidbody.velocity = transform.TransformDirection(x, UnityEngine.Random.Range(-up, up), z);
			}
		}
	}
}
