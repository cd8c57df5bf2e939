/*
 * Declares a component with no fields or methods.
 */
using UnityEngine;

public class NR_Magnetable : MonoBehaviour {

	
	
}
