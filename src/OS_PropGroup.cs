/*
 * Data holder linking prop objects to a preview transform and a dummy transform.
 */
using UnityEngine;

public class OS_PropGroup : MonoBehaviour {
	public GameObject[] props;
	public Transform Preview;
	public Transform propDummy;
}
