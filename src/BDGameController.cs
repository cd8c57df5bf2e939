/*
 * Runs one timed round of a tap-the-hole game. Start builds one hole per child of holesParent and
 * sets the spawn interval from the level difficulty, then coGameStart plays a countdown and
 * advances the timer and spawner each frame until time or lives run out. Taps arrive through
 * BD_ControlInput.OnMoleHit while the component is enabled: enemy hits raise the score, and ally
 * hits drop a life and stun every hole. When the loop ends, the static events report why, the
 * final score goes to BD_CharacterManager for unlock checks, and a result panel is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BDGameController : UIMCSBaseWin {

    public static BDGameController instance;
    public GameObject holePrefab;
    public Transform holesParent;
    /// <summary>
    /// Cleared and refilled by setupLevel; spawn picks from it and an ally hit stuns every entry.
    /// </summary>
    public List<BD_WA_Hole> holes;
    public BD_LifePanel lifePanel;

    public float totalGameTime;
    /// <summary>
    /// Drops by Time.deltaTime each frame of the game loop; zero or below ends the game.
    /// </summary>
    public float timeRemaining;

    public string sfx_badhit;

    /// <summary>
    /// Arguments are the hole, the points for the hit (1 here, 0 for an ally) and the running
    /// score.
    /// </summary>
    public static event Action<BD_WA_Hole, int, int> OnHitEnemy;
    public static event Action<BD_WA_Hole, int, int> OnHitAlly;
    public static event Action OnTimeUp;
    public static event Action OnLifeEmpty;
    public static event Action<float> OnGameOver;

    /// <summary>
    /// Seconds between spawn attempts; setupLevel overwrites it for easy, normal and hard.
    /// </summary>
    public float spawnInterval = 0.7f;

    public UIPanel pnlCountdown;
    /// <summary>
    /// Counts only holes that actually shot, not every spawn attempt.
    /// </summary>
    public int spawnedEnemiesCnt = 0;
    public int hitEnemiesCnt = 0;

    public int score = 0;

    protected override void HandleOnBackButtonPressed()
    {
        StartCoroutine(onClickGamePauseMenu());
    }

    IEnumerator onClickGamePauseMenu() {
        // With timeScale at 0, Time.deltaTime is zero, so the countdown and spawn timer in
        // coGameStart stand still while the settings panel is open.
        Time.timeScale = 0;
        var p = BRANELORSysUtil.createUI<SettingsPanelController>("panel settings");
        yield return StartCoroutine(p.GetComponent<UIMCSMessageBox>().show());
        p.GetComponent<UIMCSMessageBox>().close();
        Time.timeScale = 1;
    }

    void OnEnable() {
        base.OnEnable();
        BD_ControlInput.OnMoleHit += BD_ControlInput_OnMoleHit;
    }

    void OnDisable() {
        base.OnDisable();
        BD_ControlInput.OnMoleHit -= BD_ControlInput_OnMoleHit;    
    }

    void BD_ControlInput_OnMoleHit (BD_WA_Hole hole)
    {
        // Taps after game over, or on a hole that reports itself not hittable, are ignored.
        if (!isGameOver() && hole.isHittable()) { 
            if (hole.side == BD_WA_Hole.SIDE.enemy) {
                score++;
                hole.hit();
                OS_EffectManager.instance.genFx("FX_HIT_GOOD", hole.transform.position + Vector3.up * 1.4f);
                OS_EffectManager.instance.genFx("FX_HIT_TEXT_GOOD", hole.transform.position + Vector3.up * 1.4f);
                if (OnHitEnemy != null) {
                    hitEnemiesCnt++;
                    OnHitEnemy(hole, 1, score);
                }
            }
            else if (hole.side == BD_WA_Hole.SIDE.ally) {
                hole.hit();
                BRANELORSysUtil.playSafe(sfx_badhit);
                OS_EffectManager.instance.genFx("FX_HIT_GOOD", hole.transform.position + Vector3.up * 1.4f);
                OS_EffectManager.instance.genFx("FX_HIT_TEXT_BAD", hole.transform.position + Vector3.up * 1.4f);
                if (OnHitAlly != null) {
                    OnHitAlly(hole, 0, score);
                }
                // Drops one life through the life panel; once the panel reports game over,
                // isGameOver ends the loop.
                StartCoroutine(lifePanel.coFall());

                // Stuns every hole, not only the one that was hit.
                foreach (var h in holes) {
                    h.doStun();
                }
            }
        }
    }

    void Awake()
    {
        base.Awake();

        instance = this;
    }

    // Use this for initialization
    public override void Start()
    {
        setupLevel();
        timeRemaining = totalGameTime;
        StartCoroutine(coGameStart());
        base.Start();
    }

    void Update()
    {

    }

    void setupLevel()
    {
        // Cleared first so entries assigned in the inspector don't remain alongside the newly
        // built holes.
        holes.Clear();
        // One hole per child transform, parented and zeroed so it sits exactly on that marker.
        foreach (Transform t in holesParent)
        {
            var p = Instantiate(holePrefab) as GameObject;
            var hole = p.GetComponent<BD_WA_Hole>();
            hole.transform.parent = t;
            hole.transform.localPosition = Vector3.zero;
            hole.transform.localRotation = Quaternion.identity;
            holes.Add(hole);
        }

        // Example: hard gives 0.08 s, so at 60 frames per second (about 0.0167 s a frame) a spawn
        // is tried roughly every fifth frame, against about every 43rd on easy; any other
        // difficulty keeps the current value.
        if (BD_LevelManager.instance.difficulty == BD_LevelManager.DIFFICULITY.easy)
        {
            spawnInterval = 0.7f;
        }
        else if (BD_LevelManager.instance.difficulty == BD_LevelManager.DIFFICULITY.normal)
        {
            spawnInterval = 0.4f;
        }
        else if (BD_LevelManager.instance.difficulty == BD_LevelManager.DIFFICULITY.hard)
        {
            spawnInterval = 0.08f;
        }
    }

    IEnumerator coGameStart()
    {
        yield return StartCoroutine(coCountDown());
        while (!isGameOver())
        {
            prepareRound();
            // Both timers use the frame's deltaTime, so they follow Time.timeScale.
            elapsed += Time.deltaTime;
            timeRemaining -= Time.deltaTime;

            // In the last ten seconds the warning sound is restarted whenever it is not already
            // playing.
            if (timeRemaining < 10.0f &&
                !AudioController.IsPlaying(sfxTimeRow))
            {
                BRANELORSysUtil.playSafe(sfxTimeRow);
            }

            if (timeRemaining > 0 &&
                elapsed > spawnInterval)
            {
                // Resetting to zero drops any leftover time, so there is at most one attempt per
                // frame.
                elapsed = 0;
                spawn();
            }

            yield return null;
        }
        AudioController.Stop(sfxTimeRow);

        // Time running out takes precedence: if both conditions hold, only OnTimeUp fires.
        if (timeRemaining <= 0)
        {
            if (OnTimeUp != null) {
                OnTimeUp();
            }
        }
        else if (lifePanel.isGameOver)
        { 
            if (OnLifeEmpty != null) {
                OnLifeEmpty();
            }
        }

        // Fires whatever the reason, after the specific event.
        if (OnGameOver != null)
        {
            OnGameOver(score);
        }

        yield return new WaitForSeconds(1);

        // Any unlock message is shown and closed before the result panel appears.
        yield return StartCoroutine(BD_CharacterManager.instance.coCheckUnlock(score));

        float temp_volume = AudioController.GetCategoryVolume("BGM");
        AudioController.StopMusic();

        UIMCSMessageBox win = BRANELORSysUtil.createUI<UIMCSMessageBox>("panel game result");
        yield return StartCoroutine(win.show());
        win.close();
    }

    void spawn()
    {
        // A random hole; if it is not ready the attempt is lost and nothing is counted.
        var r = holes[UnityEngine.Random.Range(0, holes.Count)];
        if (r.isReady())
        {
            r.shoot();
            spawnedEnemiesCnt++;
        }
    }

    private float elapsed = 0;
    public string sfxTimeRow;

    private IEnumerator coCountDown()
    {
        print("count down");
        yield return new WaitForSeconds(1);

        // The panel's Animator runs the count on this trigger; with the 1 s and 2.8 s waits, play
        // starts about 3.8 s after the countdown begins.
        pnlCountdown.GetComponent<Animator>().SetTrigger("count");

        BRANELORSysUtil.playSafe("vo_321go");

        yield return new WaitForSeconds(2.8f);

        yield return null;
    }

    private bool isGameOver()
    {
        return timeRemaining <= 0 || lifePanel.isGameOver;
    }

    void prepareRound()
    {

    }

    IEnumerator coRound()
    {
        yield break;
    }
}
