/*
 * Answers the back button by opening the settings panel and closing it once its show coroutine
 * completes, leaving Time.timeScale unchanged.
 */
using UnityEngine;
using System.Collections;

public class BDGameSceneController : UIMCSBaseWin {

    protected override void HandleOnBackButtonPressed()
    {
        StartCoroutine(onClickGamePauseMenu());
    }

    IEnumerator onClickGamePauseMenu()
    {
        var p = BRANELORSysUtil.createUI<SettingsPanelController>("panel settings");
        yield return StartCoroutine(p.GetComponent<UIMCSMessageBox>().show());
        p.GetComponent<UIMCSMessageBox>().close();
    }

}
