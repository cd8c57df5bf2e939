/*
 * Plays the tutorial ending once a caller runs run as a coroutine. It fades SFX and Voice out,
 * stops the music, fades the overlay in and clears the units from both battle containers. It then
 * plays a fixed sequence of titles and operator and commander dialogs before loading the title
 * scene. Every step waits for the one before it, except the two audio fades started at the top.
 */
using UnityEngine;
using System.Collections;

public class OS_TitleOutro : MonoBehaviour
{
    OS_TutorialTitleTransition t;

    /// <summary>
    /// Public so another script can start it with StartCoroutine; this component has no Start, so
    /// nothing plays until that call.
    /// </summary>
    public IEnumerator run()
    {
        StartCoroutine(fadeOutAudioCategory("SFX"));
        StartCoroutine(fadeOutAudioCategory("Voice"));

        t = GetComponent<OS_TutorialTitleTransition>();
        t.clear();
        yield return new WaitForSeconds(0.5f);
        AudioController.StopMusic();
        yield return StartCoroutine(t.fadein(2f));

        // Units are removed only after the overlay has faded in, so they vanish while the
        // battlefield is covered.
        BRANELORSysUtil.deleteChildren<OS_LifeMover>(OS_GameController.instance.enemyContainer);
        BRANELORSysUtil.deleteChildren<OS_LifeMover>(OS_GameController.instance.alliesContainer);

        // SFX and Voice return to full volume before the dialogs so that those can be heard.
        AudioController.SetCategoryVolume("SFX", 1);
        AudioController.SetCategoryVolume("Voice", 1);

        yield return new WaitForSeconds(2f);
        yield return StartCoroutine(t.setTitle(TextManager.GetText("TUTORIAL_OS_03_TITLE"), TextManager.GetText("TUTORIAL_OS_03_TITLE_CAPTION"), 2f));
        yield return new WaitForSeconds(0.5f);

        // Each dialog is awaited in turn, so the lines play in their fixed key order, switching
        // between operator and commander.
        yield return StartCoroutine(OS_PlayerCoachManager.instance.commDialogOperator("TUTORIAL_COM_OPERATOR_DIALOG_OUTRO_01", OS_CommDialogOperator.OPERATOR_FACE.BAD, true, true));
        yield return StartCoroutine(OS_PlayerCoachManager.instance.commDialogCommander("TUTORIAL_COM_OPERATOR_DIALOG_OUTRO_02", true, true));
        yield return StartCoroutine(OS_PlayerCoachManager.instance.commDialogOperator("TUTORIAL_COM_OPERATOR_DIALOG_OUTRO_03", OS_CommDialogOperator.OPERATOR_FACE.BAD, true, true));
        yield return StartCoroutine(OS_PlayerCoachManager.instance.commDialogOperator("TUTORIAL_COM_OPERATOR_DIALOG_OUTRO_04", OS_CommDialogOperator.OPERATOR_FACE.BAD, true, true));
        yield return StartCoroutine(OS_PlayerCoachManager.instance.commDialogOperator("TUTORIAL_COM_OPERATOR_DIALOG_OUTRO_05", OS_CommDialogOperator.OPERATOR_FACE.BAD, true, true));
        yield return StartCoroutine(OS_PlayerCoachManager.instance.commDialogCommander("TUTORIAL_COM_OPERATOR_DIALOG_OUTRO_06", true, true));
        yield return StartCoroutine(OS_PlayerCoachManager.instance.commDialogOperator("TUTORIAL_COM_OPERATOR_DIALOG_OUTRO_07", OS_CommDialogOperator.OPERATOR_FACE.BAD, true, true));
        yield return StartCoroutine(OS_PlayerCoachManager.instance.commDialogOperator("TUTORIAL_COM_OPERATOR_DIALOG_OUTRO_08", OS_CommDialogOperator.OPERATOR_FACE.BAD, true, true));
        yield return StartCoroutine(OS_PlayerCoachManager.instance.commDialogCommander("TUTORIAL_COM_OPERATOR_DIALOG_OUTRO_09", true, true));
        yield return StartCoroutine(OS_PlayerCoachManager.instance.commDialogOperator("TUTORIAL_COM_OPERATOR_DIALOG_OUTRO_10", OS_CommDialogOperator.OPERATOR_FACE.BAD, true, true));
        yield return StartCoroutine(OS_PlayerCoachManager.instance.commDialogCommander("TUTORIAL_COM_OPERATOR_DIALOG_OUTRO_11", true, true));

        yield return new WaitForSeconds(0.8f);

        // Home music starts before the closing credit and title; then the scene named by
        // OS_TutorialController.instance.titleScene is loaded.
        AudioController.PlayMusic("bgm_home");
        yield return StartCoroutine(t.setBody("BRANELOR Game presents", 2f));
        yield return new WaitForSeconds(1f);
        yield return StartCoroutine(t.setTitle(TextManager.GetText("TUTORIAL_OS_05_TITLE"), TextManager.GetText("TUTORIAL_OS_05_TITLE_CAPTION"), 1f));
        yield return new WaitForSeconds(1f);

        LoadSceneManager.LoadLevel(OS_TutorialController.instance.titleScene);
    }

    IEnumerator fadeOutAudioCategory(string category)
    {
        // t counts down over two seconds, and InverseLerp(0, 2, t) maps it to a falling volume: t
        // of 1.5 gives 0.75, and a negative t on the last frame is clamped to 0.
        float t = 2;
        while (t > 0f)
        {
            t -= RealTime.deltaTime;
            float newVolume = Mathf.InverseLerp(0, 2f, t);
            AudioController.SetCategoryVolume(category, newVolume);
            yield return null;
        }
    }


    /// <summary>
    /// Spawns the same seven allies as the intro, one per frame.
    /// </summary>
    IEnumerator tutorial_spawn_allied()
    {
        OS_SpawnManager.instance.doAllySpawn(OS_LifeMover.UNIT_TYPE.marine, false);
        yield return null;
        OS_SpawnManager.instance.doAllySpawn(OS_LifeMover.UNIT_TYPE.marine, false);
        yield return null;
        OS_SpawnManager.instance.doAllySpawn(OS_LifeMover.UNIT_TYPE.marine, false);
        yield return null;
        OS_SpawnManager.instance.doAllySpawn(OS_LifeMover.UNIT_TYPE.minigun, false);
        yield return null;
        OS_SpawnManager.instance.doAllySpawn(OS_LifeMover.UNIT_TYPE.minigun, false);
        yield return null;
        OS_SpawnManager.instance.doAllySpawn(OS_LifeMover.UNIT_TYPE.mistral, false);
        yield return null;
        OS_SpawnManager.instance.doAllySpawn(OS_LifeMover.UNIT_TYPE.mistral, false);
        yield return null;
    }
}
