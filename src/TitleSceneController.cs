/*
 * Title screen controller that marks the game mode as title, starts the home music and, on the
 * first visit only, runs the welcome popup sequence. Button handlers open the settings panel or
 * load the home scene, and the back button asks to confirm exit. Popups are created by name,
 * awaited through their show coroutine and closed once it ends.
 */
using System.Collections;
using DorroRix;
using UnityEngine;

public class TitleSceneController : BDBaseWin
{
    private bool canProceed;

    private KakaoManager kakaoMgr;

    private void OnEnable()
    {
        base.OnEnable();
    }

    private void OnDisable()
    {
        base.OnDisable();
    }

    protected override void HandleOnBackButtonPressed()
    {
        StartCoroutine(doConfirmExitDefault());
    }

    private new void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        BD_GameModeManager.instance.game_mode = BD_GameModeManager.GAME_MODE.title;

        // Music starts before base.Start, and the welcome sequence is started after it.
        StartCoroutine(coStartGame());

        base.Start();

        StartCoroutine(coBegin());
    }

    private IEnumerator coBegin()
    {
        if (!MonoSingletonBase<BDPopupManager>.instance.isWelcomed)
        {
            // Set before the first yield, so re-entering the title scene while the sequence is
            // still running cannot start it a second time.
            MonoSingletonBase<BDPopupManager>.instance.isWelcomed = true;
            // Each step waits for the previous one: ad popup, welcome, daily login reward, event
            // intro, then the device permission check.
            yield return StartCoroutine(this.GetComponent<BD_AdPopup>().openAdPopup());
            yield return StartCoroutine(BD_PlayerData.instance.doWelcome());

            yield return StartCoroutine(this.coDailyLogin());
            yield return StartCoroutine(this.coEventIntro());
            MonoSingletonBase<BD_RequestDevicePermission>.instance.CheckPermission();
        }
    }

    private IEnumerator coDailyLogin()
    {
        var m = BRANELORSysUtil.createUI<UIMCSMessageBox>("panel Daily Login Reward");

        yield return StartCoroutine(m.show());

        m.close();
    }

    private IEnumerator coStartGame()
    {
        StartAudio();
        yield return null;
    }

    private void StartAudio()
    {
        // Skips PlayMusic when "bgm_home" is already playing, so coming back to the title scene
        // does not restart the track.
        if (AudioController.IsPlaying("bgm_home"))
        {
            // do nothing
        }
        else
        {
            AudioController.PlayMusic("bgm_home");
        }
    }

    private IEnumerator onClickStart()
    {
        LoadSceneManager.LoadLevel("home");
        yield return null;
    }

    private IEnumerator onClickOption()
    {
        var p =
            BRANELORSysUtil.createUI<SettingsPanelController>(
                "panel settings (bgm_sfx)");
        // Sets title mode before showing, then closes the panel after its show coroutine finishes.
        p.setMode(BD_GameModeManager.GAME_MODE.title);
        yield return StartCoroutine(p.GetComponent<UIMCSMessageBox>().show());
        p.GetComponent<UIMCSMessageBox>().close();
    }

    private void onTestUniWebviewVideoPlay_ㅡMCS()
    {
        EtceteraAndroid.playMovie(
            "http://media.example/b/d42c8c511ddae6d.mp4", 0, true,
            EtceteraAndroid.ScalingMode.AspectFit, true);
    }

    private void onTestUniWebviewVideoPlay_ㅡCN()
    {
        EtceteraAndroid.playMovie(
            "http://media-cn.example/files/11eb134c11c1ce5.mp4",
            0, true, EtceteraAndroid.ScalingMode.AspectFit, true);
    }

    private IEnumerator coProfileImageSetup()
    {
        UIMCSMessageBox box = BRANELORSysUtil.createUI<UIMCSMessageBox>("panel profile photo upload box");
        // The box's four text slots are the localized title, two empty strings and the localized
        // "later" label.
        box.setText(TextManager.GetText("Choose Your Photo"),string.Empty,string.Empty,TextManager.GetText("Choose Photo Later"));

        yield return StartCoroutine(box.show());

        print("box:"+box);

        box.close();
    }
}
