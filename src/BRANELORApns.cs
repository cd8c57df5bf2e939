/*
 * Renames its object to its type name and keeps it across scenes; an existing same-named object
 * triggers self-destruction.
 */
using UnityEngine;

public class BRANELORApns : MonoBehaviour 
{
	void Awake()
	{
		if(GameObject.Find(this.GetType().ToString()) != null)
		{
			Destroy(this.gameObject);
		}
		
		print("APNS register");

		this.gameObject.name = this.GetType().ToString();
		DontDestroyOnLoad(this);
	}
}
