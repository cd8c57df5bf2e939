/*
 * Plays the tutorial opening: with sound mostly muted, it shows a tip and two titles, fades sound
 * back in, spawns allied units, and fades the overlay away before starting the tutorial music.
 * Each step waits for the one before it, except the audio fades and the spawning, which run
 * alongside.
 */
using UnityEngine;
using System.Collections;

public class OS_TitleIntro : MonoBehaviour
{
    OS_TutorialTitleTransition t;

    /// <summary>
    /// Music is set low rather than to zero, and SFX and Voice are set to zero; each category is
    /// faded up to full later.
    /// </summary>
    IEnumerator Start()
    {
        AudioController.SetCategoryVolume("Music", 0.01f);
        AudioController.SetCategoryVolume("SFX", 0f);
        AudioController.SetCategoryVolume("Voice", 0f);

        t = GetComponent<OS_TutorialTitleTransition>();
        t.clear();
        yield return new WaitForSeconds(0.75f);
        yield return StartCoroutine(t.setBody("[888888]" + TextManager.GetText("OS_TIP_00") + "[-]", 1.8f));
        yield return new WaitForSeconds(0.75f);
        yield return StartCoroutine(t.setTitle(TextManager.GetText("TUTORIAL_OS_01_TITLE"), TextManager.GetText("TUTORIAL_OS_01_TITLE_CAPTION"), 2f));
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(fadeInAudioCategory("SFX"));
        StartCoroutine(fadeInAudioCategory("Voice"));

        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(t.setTitle(TextManager.GetText("TUTORIAL_OS_02_TITLE"), TextManager.GetText("TUTORIAL_OS_02_TITLE_CAPTION"), 2f));
        yield return new WaitForSeconds(1f);
        StartCoroutine(fadeInAudioCategory("Music"));

        StartCoroutine(tutorial_spawn_allied());

        yield return StartCoroutine(t.fadeout(2f));

        AudioController.PlayMusic("bgm_tutorial");
    }

    IEnumerator fadeInAudioCategory(string category)
    {
        // t counts down over two seconds, and InverseLerp(2, 0, t) turns it into a rising volume:
        // t of 1.5 gives 0.25, t of 0 gives 1, and a negative t on the last frame is clamped to 1.
        float t = 2;
        while (t > 0f)
        {
            t -= RealTime.deltaTime;
            float newVolume = Mathf.InverseLerp(2f, 0, t);
            AudioController.SetCategoryVolume(category, newVolume);
            yield return null;
        }
    }

    /// <summary>
    /// Spawns seven allies (three marines, two minigun and two mistral), one per frame.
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
