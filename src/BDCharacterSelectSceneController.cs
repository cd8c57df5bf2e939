/*
 * Character-select screen that goes back to previousScene on the back button and loads gameScene
 * once the difficulty window reports a level choice.
 */
using System.Collections;
using UnityEngine;

public class BDCharacterSelectSceneController : UIMCSBaseWin
{
    public string previousScene;
    public string gameScene;

    protected override void HandleOnBackButtonPressed()
    {
        LoadSceneManager.LoadLevel(this.previousScene);
    }

    IEnumerator onClickSelectLevelDifficulty()
    {
        var m2 = BRANELORSysUtil.createUI<UIMCSMessageBox>("panel level select");
        yield return StartCoroutine(m2.show());
        m2.close();
    }

    public void OnEnable()
    {
        base.OnEnable();
        // Paired with the removal in OnDisable so a disabled screen never reacts to a level
        // selection and no duplicate handler builds up.
        BD_LevelDifficultySelectWindow.OnLevelSelected +=HandleOnLevelSelected;
    }

    public void OnDisable()
    {
        base.OnDisable();
        BD_LevelDifficultySelectWindow.OnLevelSelected -= HandleOnLevelSelected;
    }

    void HandleOnLevelSelected()
    {
        LoadSceneManager.LoadLevel(this.gameScene);
    }
}
