using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using KKUnityExtension;

/// <summary>
/// Persistent scene loader: the static `LoadLevel` calls route to the single instance.
/// `beginLoadLevel` ignores new requests while one is running. `coLoadLevel` spawns a transition
/// effect, plays its cut-in, loads the scene asynchronously, then cuts out and destroys the effect
/// before clearing `isLoading`.
/// </summary>
public class LoadSceneManager : MonoBehaviour {

    public GameObject loadingSceneEffectorPrefab;
    public GameObject vsLoadingSceneEffectorPrefab;
	

    public static LoadSceneManager instance;
    private bool isLoading;


    void Awake()
    {
        // Each new Awake overwrites `instance`, and `DontDestroyOnLoad` keeps this object alive
        // across scene loads.
        instance = this;
        DontDestroyOnLoad(this);
        isLoading = false;

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void beginLoadLevel( string levelName , bool isVsLoading ){

        // A request made during a load is dropped, not queued.
        if (isLoading) return;
        StartCoroutine(coLoadLevel(levelName, isVsLoading));
    }

   
    
    IEnumerator coLoadLevel( string levelName , bool isVsLoading ){

        BRANELORSysUtil.playSafe("sfx_ui_loading_panel_moving");
        isLoading = true;
        SceneLoadingEffector loadingSceneEffector;

        if( !isVsLoading ){

            // Normal path: cut-in at 0.1 s, impact sound and shake at 0.5 s, and the scene load
            // starts at about 1.1 s.
            loadingSceneEffector = (Instantiate(loadingSceneEffectorPrefab) as GameObject).GetComponent<SceneLoadingEffector>() ;

            yield return new WaitForSeconds(0.1f);
            loadingSceneEffector.cutin( );

            yield return new WaitForSeconds(0.4f);
            BRANELORSysUtil.playSafe("sfx_ui_impact");
            loadingSceneEffector.shakeCamera();

            yield return new WaitForSeconds(0.6f);


        }else{
            loadingSceneEffector = (Instantiate(vsLoadingSceneEffectorPrefab) as GameObject).GetComponent<SceneLoadingEffector>() ;
            yield return new WaitForSeconds(0.1f);
            // The versus path instead waits for the `OS_VSLoadingScene` routine under the effect
            // to finish.
            yield return StartCoroutine(loadingSceneEffector.GetComponentInChildren<OS_VSLoadingScene>().coLoad());

        }





        // The effect outlives the scene change because `SceneLoadingEffector` marks itself
        // `DontDestroyOnLoad`.
        AsyncOperation async = Application.LoadLevelAsync(levelName);

        yield return async;

        // Loading the game level adds a further 0.8 s before the cut-out.
        if( levelName.Equals( "level_game" )){
            yield return new WaitForSeconds(0.8f);
        }
        loadingSceneEffector.cutout();

        BRANELORSysUtil.playSafe("sfx_ui_loading_panel_moving");

        // Waits 0.25 s plus one frame so the cut-out can play before the effect is destroyed.
        yield return new WaitForSeconds(0.25f);

        yield return null;
        Destroy (loadingSceneEffector.gameObject);
        // `isLoading` is cleared only here, so requests stay ignored until the whole sequence has
        // run.
        isLoading = false;
        
    }

    public static void LoadLevel(string levelName, bool vsLoading) {
		print ("Load Scene:" + levelName);
        // Requires a `LoadSceneManager` to have woken already, since `instance` is used without a
        // check.
        instance.beginLoadLevel(levelName, vsLoading);
        
    }
    public static void LoadLevel(string levelName) {
        print("Load Scene:" + levelName);
        instance.beginLoadLevel(levelName, false);

    }
}
