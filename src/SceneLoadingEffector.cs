using UnityEngine;

using KKUnityExtension;

/// <summary>
/// Transition overlay driven by Animator triggers. `cutin` fires "cutin"; `cutout` hides the notice
/// text, fires "cutout" and raises the static `SceneLoadingEffectorOpen` event. It survives scene
/// loads so `LoadSceneManager` can cut out after the new scene arrives. `showLoadingText` pulls a
/// notice from `BRANELOR_LoadingNotice` and shows it only when non-null. The two-argument
/// `shakeCamera` shakes `rootPanel`, one shake at a time.
/// </summary>
public class SceneLoadingEffector : MonoBehaviour {
    /// <summary>
    /// Raised on every cut-out; subscribers are held statically until they unsubscribe.
    /// </summary>
    public static event System.Action SceneLoadingEffectorOpen;

    [SerializeField]
    public UIPanel textContainer;
    public UILabel lblTextLoadingNotice;
    public Animator anim; 
    public GameObject rootPanel;



    private bool isShakingCamera;

    void Awake()
    {
        // Without this, the effect would be destroyed by the very scene load it covers.
        DontDestroyOnLoad(this);
        
    }
    // Use this for initialization
    void Start () {
        textContainer.gameObject.SetActive(false);
	}
	
    public void showLoadingText(){
        string text = BRANELOR_LoadingNotice.instance.get_notice();
        if (text != null) {
            if (textContainer != null) {
                textContainer.gameObject.SetActive(true);
            }
            
            // `lblTextLoadingNotice` is used without a check and must be assigned.
            lblTextLoadingNotice.text = text;
        } else {
            if (textContainer != null) {
                textContainer.gameObject.SetActive(false);
            }
        }

    }

    public void hideLoadingText(){
        if(textContainer != null) {
            textContainer.gameObject.SetActive(false);
        }        
    }

    public void cutin(){
        if( anim != null ){
            anim.SetTrigger("cutin");
        }

    }
    public void shakeCamera(){
        
    }

    public void cutout( ){

        hideLoadingText();
        if( anim != null ){
            anim.SetTrigger("cutout");
        }

        if (SceneLoadingEffectorOpen != null) {
            SceneLoadingEffectorOpen.Invoke();
        }
    }


    public void shakeCamera(float duration, Vector3 amount) {
        // A call made while a shake is running is ignored; the flag is cleared in
        // `OnDidShakeCamera`.
        if (isShakingCamera)
            return;
        
        // `amount` sets the shake size per axis of `localPosition` and `duration` its length;
        // completion calls `OnDidShakeCamera`.
        Holoville.HOTween.HOTween.Shake(this.rootPanel.transform, duration, 
        new Holoville.HOTween.TweenParms().Prop( "localPosition" , amount ).OnComplete(this.OnDidShakeCamera), 
        5.0f, 0.12f);
        isShakingCamera = true;
    }	


	
    private void OnDidShakeCamera() {
        isShakingCamera = false;
        // Resets to the origin rather than to the position before the shake, so `rootPanel` is
        // expected to rest at zero.
        this.rootPanel.transform.localPosition = Vector3.zero;
    }




}
