/*
 * Drives a character's Animator and look. Start and doAnimationIdle pick a random idle blend
 * before playing the idle state, doAnimationState plays a named state, and setting isLocked swaps
 * the shader on every skinned renderer. Renderers are gathered in Awake but the Animator only in
 * Start, so animation calls need Start to have run.
 */
using UnityEngine;
using System.Collections;

public class BD_Character : MonoBehaviour
{
    Animator animator;
    public SkinnedMeshRenderer[] renderers;
    public bool _isLocked = false;
    public bool isLocked
    {
        get
        {
            return _isLocked;
        }
        set
        {
            _isLocked = value;
            // Every assignment reapplies the shaders, even when the value is unchanged.
            updateLocked();
        }
    }

    AnimatorStateInfo animStateInfo;

    void Awake()
    {
        // Gathered in Awake, so spawning code can set isLocked right after instantiating, before
        // Start.
        renderers = GetComponentsInChildren<SkinnedMeshRenderer>();
    }

    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
        animStateInfo = animator.GetCurrentAnimatorStateInfo(0);

        refreshIdelAnimation();

        animator.Play("idle");
    }

    public void doAnimationIdle()
    {
        refreshIdelAnimation();

        animator.Play("idle");
    }

    void Update()
    {

    }

    /// <summary>
    /// Odds: 70% pass the first check, of which 40% get 0 and 60% get 0.5; overall idle is 0 with
    /// 28%, 0.5 with 42% and 1 with 30% probability.
    /// </summary>
    public void refreshIdelAnimation()
    {
        //show random idle
        if (Random.value > 0.3f)
        {
            if (Random.value > 0.6f)
            {
                animator.SetFloat("idle", 0);
            }
            else
            {
                animator.SetFloat("idle", 0.5f);
            }
        }
        else
        {
            animator.SetFloat("idle", 1);
        }
    }

    static int sState = Animator.StringToHash("Take_start_010");
    public void doAnimationSelected()
    {
        animator.SetTrigger("happy");

        // Snaps the character back to its container's origin while the happy trigger plays.
        transform.localPosition = Vector3.zero;
        refreshIdelAnimation();
    }


    #region locked renderer
    public void updateLocked()
    {
        print("updateLocked" + isLocked);
        if (isLocked)
        {
            foreach (var r in renderers)
            {
                // Reading .material gives each renderer its own material instance, so the swap
                // leaves shared assets alone.
                r.material.shader = Shader.Find("Diffuse");
            }
        }
        else
        {
            foreach (var r in renderers)
            {
                r.material.shader = Shader.Find("Unlit/Transparent Cutout");
            }
        }
    }
    #endregion

    public void doAnimation_talk()
    {
        doAnimationState("Take_start_010");
    }

    public void doAnimationState(string state, bool reverse=false)
    {
        BRANELORSysUtil.p("animation state:" + state);
        animator.Play(state);

        if (reverse)
        {
            // Stopping by name first keeps a single resetXPosition running; a coroutine started by
            // name can only be stopped by name.
            StopCoroutine("resetXPosition");
            StartCoroutine("resetXPosition");
        }
    }


    IEnumerator resetXPosition()
    {
        while (transform.localPosition.x != 0)
        {
            // Lerp clamps its factor to 1, so a factor of 2 lands exactly on zero and the loop
            // ends after one frame.
            var newPos = Vector3.Lerp(transform.localPosition, Vector3.zero, 2);
            transform.localPosition = newPos;
            yield return null;
        }
    }
}
