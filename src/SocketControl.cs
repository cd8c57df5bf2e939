/*
 * Holds an inspector-set preview-mode flag; Awake does nothing.
 */
using UnityEngine;

public class SocketControl : MonoBehaviour
{
	public bool isPreviewMode;
	
	void Awake(){

	}

}
