/*
 * Keeps a static handle to the latest awakened world object, and syncWorld copies the register
 * restriction time from a server world table.
 */
using UnityEngine;
using SimpleJson;
using System.Collections;

public class OS_World : MonoBehaviour
{
	public static OS_World instance;
	
	public float			register_restriction_time_after_unregister;

	
	void Awake()
	{
		instance = this;
	}
	
	public void syncWorld( Hashtable world )
	{
		register_restriction_time_after_unregister 	= float.Parse(world["register_restriction_time_after_unregister"].ToString());		
	}
}
