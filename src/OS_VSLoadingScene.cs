/*
 * Runs the versus loading screen. coLoad fills both player profiles, clears the portrait tables,
 * starts the cut-in animation and then waits. Once onEndVSMoving runs, coStart loads both teams'
 * portraits in parallel and waits for both flags. It then pauses a second and sets loadComplete,
 * which lets coLoad finish.
 */
using UnityEngine;
using System.Collections;

public class OS_VSLoadingScene : MonoBehaviour {

    public OS_PlayerProfilePanel profile_1p;
    public OS_PlayerProfilePanel profile_2p;

    public UnityEngine.GameObject unitPortraitPrefab;
    public UITable table_1p;
    public UITable table_2p;

    /// <summary>
    /// loadComplete and the two portrait flags link the coroutines; only loadComplete is reset in
    /// Start.
    /// </summary>
    private bool loadComplete = false;
    private bool poartait_1p_loaded = false;
    private bool poartait_2p_loaded = false;

	// Use this for initialization
	void Start () {
        loadComplete = false;
	}

    public IEnumerator coLoad()
    {
        profile_1p.setLevel(OS_Player.instance.level, OS_Player.instance.getNormalizedLevelVal());
        profile_1p.setProfile(OS_Player.instance.uid, OS_Player.instance.name, OS_Player.instance.profile_url);

        BRANELORSysUtil.deleteChildren<UISprite>(table_1p.transform);
        BRANELORSysUtil.deleteChildren<UISprite>(table_2p.transform);

        float exp_2p = OS_TeamManager.instance.other.exp;
        // The opponent only supplies experience, so its level and level fraction come from
        // OS_Player's conversion methods.
        profile_2p.setLevel(OS_Player.instance.getPlayerLevelByExp(exp_2p), OS_Player.instance.getPlayerLevelPerValByExp(exp_2p));
        profile_2p.setProfile(OS_TeamManager.instance.other.uid, OS_TeamManager.instance.other.name, OS_TeamManager.instance.other.profile_url);

        this.GetComponent<Animator>().SetTrigger("cutin");
        
        // This loop never ends unless coStart reaches its end, and coStart needs onEndVSMoving to
        // have run.
        while (loadComplete == false)
        {
            yield return null;
        }
    }

    void Update () {
    }

    private IEnumerator coLoadUnitPortrait(UITable table, OS_Team team, bool host)
    {
        // Commanders come first, then units, one portrait every 0.2 seconds; two commanders and
        // three units take about a second.
        foreach (OS_TeamMemberCommander commander in team.commanders)
        {
            UnityEngine.GameObject portrait = NGUITools.AddChild(table.gameObject, unitPortraitPrefab);
            portrait.GetComponent<UISprite>().spriteName = OS_CommanderDB.instance.getDB(commander.commander_id).faceSprite;
            // The table is repositioned after each add, so the layout updates as each portrait
            // appears.
            table.Reposition();
            AudioController.Play("sfx_mech_walk");
            yield return new WaitForSeconds(0.2f);
        }

        foreach (OS_TeamMemberUnit unit in team.units)
        {
            UnityEngine.GameObject portrait = NGUITools.AddChild(table.gameObject, unitPortraitPrefab);
            portrait.GetComponent<UISprite>().spriteName = OS_UnitAbilityManager.instance.getUnit(unit.unit_id).getShopPortraitSprite();
            table.Reposition();
            AudioController.Play("sfx_mech_walk");
            yield return new WaitForSeconds(0.2f);
        }

        // host selects which flag this side sets; coStart waits on both.
        if (host)
        {
            poartait_1p_loaded = true;
        }
        else
        {
            poartait_2p_loaded = true;
        }
    }

    private void onStartMoving()
    {
        AudioController.Play("sfx_ui_loading_panel_moving");
    }

    private void onStartVsMoving()
    {
        AudioController.Play("sfx_ui_loading_panel_moving");
    }

    private void onEndVSMoving()
    {
        AudioController.Play("sfx_title_logo_end");
        AudioController.Play("sfx_title_logo_end");

        StartCoroutine( coStart() );
    }

    private IEnumerator coStart()
    {
        this.StartCoroutine(coLoadUnitPortrait(table_1p, OS_TeamManager.instance.my_team, true));
        this.StartCoroutine(coLoadUnitPortrait(table_2p, OS_TeamManager.instance.other.other_team, false));

        // Both coroutines run side by side, so this wait lasts as long as the larger team takes.
        while(poartait_1p_loaded == false || poartait_2p_loaded == false)
            yield return null;

       print("portrait load done");

        // A fixed one-second hold after the portraits, before loadComplete releases coLoad.
        yield return new WaitForSeconds(1.0f);
        print("vs loading done");
        loadComplete = true;
    }

}
