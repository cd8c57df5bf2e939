/*
 * One platform in the character picker. While enabled it listens for active-character changes and
 * plays select or deselect depending on whether the new index is its own; isLocked shows or hides
 * the lock icon.
 */
using UnityEngine;

public class BD_CharacterPlatform : MonoBehaviour {

    /// <summary>
    /// Set by the picker when the platform is created, and compared with the active character
    /// index.
    /// </summary>
    public int index;
    Animator animator;

    public Transform characterContainerTransform;

    /// <summary>
    /// Write-only: it toggles the icon and stores nothing.
    /// </summary>
    public bool isLocked {
        set {
            spriteLockedIcon.gameObject.SetActive(value);
        }
    }
    public UISprite spriteLockedIcon;

    void OnEnable()
    {
        BD_CharacterManager.OnActiveCharacterChanged += BD_CharacterManager_OnActiveCharacterChanged;
    }

    void Awake() {
        animator = GetComponentInChildren<Animator>();
    }

    void OnDisable() {
        BD_CharacterManager.OnActiveCharacterChanged -= BD_CharacterManager_OnActiveCharacterChanged;    
    }

    void BD_CharacterManager_OnActiveCharacterChanged(int newIndex)
    {
        if (newIndex == index) {
            doPlatformSelect(true);
        }
        else {
            doPlatformSelect(false);    
        }
    }

    void doPlatformSelect(bool selected) {
        // Disabling and re-enabling the Animator resets it to its default state, so the new
        // trigger starts from a clean pose.
        animator.enabled = false;
        animator.enabled = true;

        if (selected)
        {
            // Clearing the opposite trigger keeps a pending one from firing after this one.
            animator.ResetTrigger("deselect");
            animator.SetTrigger("select");
        }
        else {
            animator.ResetTrigger("select");
            animator.SetTrigger("deselect");
        }

    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
