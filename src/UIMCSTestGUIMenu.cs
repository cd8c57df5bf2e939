/*
 * A component with no behaviour; it only declares one private int field.
 */
using UnityEngine;

public class UIMCSTestGUIMenu : MonoBehaviour {
	int m = 0;
}
