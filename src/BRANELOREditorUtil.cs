using UnityEngine;

public class BRANELOREditorUtil : MonoBehaviour {
	public BRANELOREditorUtil(){
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static void deleteChilds( Transform parent ){
		// Runs backwards so that destroying a child does not shift the indices still to be
		// visited.
		for(int i = parent.childCount - 1; i >= 0; i--){
			DestroyImmediate(parent.GetChild(i).gameObject);
		}
	}		
}
