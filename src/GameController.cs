/*
 * Runs one match. Start reads the stage, difficulty and enemy, begins a new run or resumes the
 * saved one, and then shows the batter-side choice or starts at once. After the play-ball
 * animation, PitchLoop pitches every three seconds. OnBallThrow arms a timing window, Update turns
 * the tap's frame offset into a judge code, and OnJudge scores it, sending hits to HitBallManager
 * and misses to BatDamage. OnExplotion applies a hit's damage when the ball lands. UfoDown and
 * Lose end the match or bring in the next challenge opponent, and Finish stores stars, coins and
 * scores.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays a stage (lastStage, its difficulty, lastBat) or the challenge (stage 11) through the game
/// scene's managers. The run lives in GameData's playing fields, saved after every ball, so a run
/// left unfinished (lastPlayMode Playing) resumes from them.
/// </summary>
public class GameController : MonoBehaviour
{
    private const int BALL_NUM = 20;
    private const int CHALLENGE_STAGE = 11;
    /// <summary>
    /// The challenge meets the pitchers and UFOs of stages 1 to 11 in turn.
    /// </summary>
    private const int OPPONENT_NUM = 11;
    private const float PITCH_INTERVAL = 3f;
    /// <summary>
    /// From the release (BallThrow) to the ball reaching the batter.
    /// </summary>
    private const float BALL_TRAVEL = 0.5f;
    /// <summary>
    /// One frame at 60 fps; swing offsets are measured in these units, so 0.1 s late is 6 frames.
    /// </summary>
    private const float FRAME = 1f / 60f;
    /// <summary>
    /// Frames off the ball's arrival: perfect within the bat's CRI_LENGTH, then great, good, and
    /// bad for any other swing; no swing by BAD_FRAMES after the arrival is "b".
    /// </summary>
    private const int GREAT_FRAMES = 10;
    /// <summary>
    /// Example with a CRIlength of 3: a swing 2 frames off is p, 8 is g, 14 is o and 20 is t.
    /// </summary>
    private const int GOOD_FRAMES = 16;
    private const int BAD_FRAMES = 24;
    /// <summary>
    /// Each non-special hit adds 0.2 to the SP gauge, capped at 1, so five hits fill it from empty;
    /// misses leave it as it is.
    /// </summary>
    private const float SP_PLUS = 0.2f;
    private const float GOOD_POWER = 0.5f;
    private const float SP_POWER = 2f;

    private UiController uiController;
    private PitcherManager pitcherManager;
    private UfoManager ufoManager;
    private HitBallManager hitBallManager;
    private UiGameWindowController uiGameWindowController;
    private UiTutorialController uiTutorialController;
    private GameObject BatSelect;
    private Button ButtonRight;
    private Button ButtonLeft;

    private GameData data;
    private int stage;
    private int difficulty;
    private bool isRevenge;
    private EnemyMasterData enemy;
    private int batNum;
    /// <summary>
    /// True between a release and its judging; Update ignores taps outside that window.
    /// </summary>
    private bool isBallLive;
    /// <summary>
    /// The time at which the current ball reaches the batter, set at release.
    /// </summary>
    private float arrivalTime;
    /// <summary>
    /// The judge code of the last hit, kept for OnExplotion when the ball lands.
    /// </summary>
    private string hitCode;
    /// <summary>
    /// While true, PitchLoop holds back the next pitch until the next challenge opponent has
    /// appeared.
    /// </summary>
    private bool isChanging;
    private bool isEnd;
    private bool isUpdateScore;
    /// <summary>
    /// Hints run only for values 1 to 3, so starting at 4 means no tutorial.
    /// </summary>
    private int tutorialNum = 4;

    /// <summary>
    /// Indexed by stage - 1, so the challenge plays stage 11's music.
    /// </summary>
    private List<SoundData> bgmList = new List<SoundData>() {SoundData.BGM_STAGE1, SoundData.BGM_STAGE2,
        SoundData.BGM_STAGE3, SoundData.BGM_STAGE4, SoundData.BGM_STAGE5, SoundData.BGM_STAGE6, SoundData.BGM_STAGE7,
        SoundData.BGM_STAGE8, SoundData.BGM_STAGE9, SoundData.BGM_STAGE10, SoundData.BGM_STAGE11};

    void Awake()
    {
        uiController = GameObject.Find("Canvas").GetComponent<UiController>();
        pitcherManager = GameObject.Find("PitcherManager").GetComponent<PitcherManager>();
        ufoManager = GameObject.Find("UfoManager").GetComponent<UfoManager>();
        hitBallManager = GameObject.Find("HitBallManager").GetComponent<HitBallManager>();
        uiGameWindowController = GameObject.Find("UiGameWindow").GetComponent<UiGameWindowController>();
        uiTutorialController = GameObject.Find("UiTutorial").GetComponent<UiTutorialController>();
        BatSelect = GameObject.Find("BatSelect");
        ButtonRight = BatSelect.transform.Find("ButtonRight").GetComponent<Button>();
        ButtonLeft = BatSelect.transform.Find("ButtonLeft").GetComponent<Button>();
        BatSelect.SetActive(false);
    }

    void Start()
    {
        GameManager gm = GameManager.Instance;
        data = gm.GameData;
        stage = data.lastStage;
        // The difficulty list is indexed by stage - 1, and the enemy row is the first one matching
        // both stage and difficulty.
        difficulty = data.lastDifficultyList[stage - 1];
        isRevenge = stage == CHALLENGE_STAGE;
        enemy = gm.GetEnemyMasterDatas().Find(e => e.STAGE == stage && e.DIFFICULTY == difficulty);
        // A FirstPlay of 0 turns on the three hints for this match.
        if (gm.FirstPlay == 0)
        {
            tutorialNum = 1;
        }
        // Only a run that was not left Playing is cleared; otherwise the saved playing fields
        // carry over.
        if (data.lastPlayMode == (int)LastPlayMode.Normal)
        {
            NewRun();
        }
        CustomDebug.log("[GameController] Start / stage = " + stage + " / difficulty = " + difficulty);

        uiController.EventPause.AddListener(OnPause);
        // A value of 0 means the batter side has not been chosen this run; a resumed run that
        // already chose goes straight to the match.
        if (data.playingIsBatSelect == 0)
        {
            ShowBatSelect();
        }
        else
        {
            StartMatch();
        }
    }

    /// <summary>
    /// Clears the playing fields for a new run; the challenge gives every owned bat its full HP.
    /// </summary>
    private void NewRun()
    {
        data.playingBallCount = 0;
        data.playingJudgeList = new List<string>();
        data.playingComboNum = 0;
        data.playingMaxCombo = 0;
        data.playingSp = 0;
        data.playingEnemyHp = enemy.HP;
        data.playingNormalBatHp = BatStat(data.lastBat).HP;
        data.playingChallengeStageNum = 1;
        data.playingChallengeAllDamageNum = 0;
        data.playingChallengeAllBatDamageNum = 0;
        data.playingChallengeBatHpList = new List<int>();
        // Example: a batList of {2, 0, 1} gives {bat 1's HP, 0, bat 3's HP}, so an unowned bat
        // (level 0) starts at 0 and is never picked by CurrentBat.
        for (int i = 0; i < data.batList.Count; i++)
        {
            data.playingChallengeBatHpList.Add(data.batList[i] > 0 ? BatStat(i + 1).HP : 0);
        }
        data.playingIsBatSelect = 0;
        // Marking the run Playing lets a later Start resume it instead of starting over.
        GameManager.Instance.SetLastPlayMode(LastPlayMode.Playing);
    }

    /// <summary>
    /// The stats of a bat at its level; an evolved bat (2) has its evolution stats.
    /// </summary>
    private BatData BatStat(int num)
    {
        BatData bat = new BatData();
        // num is 1-based, so the level and evolution are read at num - 1.
        bat.SetBatData(num, data.batList[num - 1], data.batEvolutionList[num - 1] == 2);
        return bat;
    }

    /// <summary>
    /// The challenge's bat in play: lastBat first, then the other bats by number while they hold HP.
    /// </summary>
    private int CurrentBat()
    {
        // Outside the challenge, lastBat is returned whatever its HP.
        if (!isRevenge || data.playingChallengeBatHpList[data.lastBat - 1] > 0)
        {
            return data.lastBat;
        }
        int i = data.playingChallengeBatHpList.FindIndex(hp => hp > 0);
        // FindIndex is 0-based, so index 2 is bat 3; with no bat left, lastBat is returned.
        return i < 0 ? data.lastBat : i + 1;
    }

    private int BatHp
    {
        // Reads and writes the challenge's HP for batNum, or the single normal HP, so callers need
        // not care which mode is running.
        get { return isRevenge ? data.playingChallengeBatHpList[batNum - 1] : data.playingNormalBatHp; }
        set
        {
            if (isRevenge)
            {
                data.playingChallengeBatHpList[batNum - 1] = value;
            }
            else
            {
                data.playingNormalBatHp = value;
            }
        }
    }

    private int Opponent
    {
        // In the challenge the opponent counts from 1 to 11 through the stages; otherwise it is
        // the stage itself.
        get { return isRevenge ? data.playingChallengeStageNum : stage; }
    }

    private void ShowBatSelect()
    {
        BatSelect.SetActive(true);
        SoundManager.Instance.PlayBGM(SoundData.BGM_BATSELECT);
        // OnBatSelect removes both listeners, so a second click cannot start the match twice.
        ButtonRight.onClick.AddListener(OnRight);
        ButtonLeft.onClick.AddListener(OnLeft);
    }

    private void OnRight()
    {
        // 0 is right-handed and 1 left-handed; the choice becomes lastPos and sets
        // playingIsBatSelect to 1, so a resumed run skips the choice.
        OnBatSelect(0);
    }

    private void OnLeft()
    {
        OnBatSelect(1);
    }

    private void OnBatSelect(int pos)
    {
        ButtonRight.onClick.RemoveListener(OnRight);
        ButtonLeft.onClick.RemoveListener(OnLeft);
        SoundManager.Instance.PlaySE(SoundData.SE_UI_COMMON_BUTTON_DECIDE);
        data.playingIsBatSelect = 1;
        GameManager.Instance.SetGameDataLastPos(pos);
        BatSelect.SetActive(false);
        StartMatch();
    }

    private void StartMatch()
    {
        batNum = CurrentBat();
        SetOpponent();
        // The counter counts up in the challenge, which has no ball limit, and down from 20
        // otherwise.
        uiController.SetBallNum(isRevenge ? data.playingBallCount : BALL_NUM - data.playingBallCount);
        uiController.SetSpGauge(data.playingSp, true);
        // Music follows the stage, not the opponent, so the challenge keeps stage 11's track
        // throughout.
        SoundManager.Instance.PlayBGM(bgmList[stage - 1]);
        uiController.EndPlayBallAnimationEvent.AddListener(OnPlayBall);
        uiController.ShowPlayBall();
    }

    /// <summary>
    /// The pitcher and UFO of the opponent appear, with the gauges at the run's values.
    /// </summary>
    private void SetOpponent()
    {
        pitcherManager.SetPitcher(Opponent);
        pitcherManager.ShowPitcher();
        ufoManager.SetUfo(Opponent);
        // OnAppear removes itself, sets the UFO idle and clears isChanging once the UFO reports
        // its appearance.
        ufoManager.myEvent.AddListener(OnAppear);
        ufoManager.Appear();
        // The second argument is true only against the eleventh opponent.
        hitBallManager.SetBall(batNum, Opponent == OPPONENT_NUM);
        // enemy.HP is the gauge's maximum; since enemy is looked up only in Start, every challenge
        // opponent shares it.
        uiController.Init(enemy.HP, BatStat(batNum).HP, Opponent, data.lastPos, batNum, isRevenge);
        uiController.SetEnemyHpGauge(data.playingEnemyHp);
        uiController.SetBatHpGauge(BatHp);
    }

    private void OnPlayBall()
    {
        // Removed at once, so a later play-ball animation cannot start a second PitchLoop.
        uiController.EndPlayBallAnimationEvent.RemoveListener(OnPlayBall);
        uiController.ShowPauseButton();
        pitcherManager.myEvent.AddListener(OnBallThrow);
        hitBallManager.myEvent.AddListener(OnExplotion);
        StartCoroutine(PitchLoop());
    }

    /// <summary>
    /// One pitch every PITCH_INTERVAL until the end; the first game's hints come before the first
    /// ball (1), after it (2) and when the SP gauge is first full (3).
    /// </summary>
    private IEnumerator PitchLoop()
    {
        while (!isEnd)
        {
            // Hint 2 waits for the first ball to be judged and hint 3 for a full SP gauge; each
            // shows once because Tutorial moves tutorialNum on.
            if (tutorialNum == 1 || (tutorialNum == 2 && data.playingBallCount > 0) || (tutorialNum == 3 && data.playingSp >= 1))
            {
                yield return Tutorial();
            }
            uiController.HideBatDamageNum();
            // Against opponent 8, the pitch gets a random name from EnemyBall8_1 to EnemyBall8_10,
            // because Random.Range's int upper bound is exclusive; other opponents pass an empty
            // name.
            pitcherManager.Pitching(Opponent == 8 ? "EnemyBall8_" + Random.Range(1, 11) : "");
            yield return new WaitForSeconds(PITCH_INTERVAL);
            // After the interval, the loop waits while a new opponent is coming in, so no ball is
            // thrown before it has appeared.
            while (isChanging)
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// The hint stops the match until a tap.
    /// </summary>
    private IEnumerator Tutorial()
    {
        uiTutorialController.ShowTutorial(tutorialNum);
        // Update returns early while timeScale is 0, so taps during a hint are not judged as
        // swings.
        Time.timeScale = 0;
        do
        {
            // yield return null still advances each frame with timeScale at 0, unlike
            // WaitForSeconds.
            yield return null;
        } while (!Input.GetMouseButtonDown(0));
        uiTutorialController.HideTutorial(tutorialNum);
        Time.timeScale = 1;
        tutorialNum++;
    }

    private void OnBallThrow()
    {
        isBallLive = true;
        // Example: a ball released at 10.0 s arrives at 10.5 s.
        arrivalTime = Time.time + BALL_TRAVEL;
    }

    void Update()
    {
        // Nothing is judged without a live ball, or while the pause window or a hint has stopped
        // time.
        if (!isBallLive || Time.timeScale == 0)
        {
            return;
        }
        // The signed offset from arrival in frames: with arrival at 10.5 s, a tap at 10.45 s gives
        // -3 (early) and one at 10.6 s gives 6 (late).
        int frames = Mathf.RoundToInt((Time.time - arrivalTime) / FRAME);
        if (Input.GetMouseButtonDown(0))
        {
            SoundManager.Instance.PlaySE(SoundData.SE_GAME_BATTER_BATTING);
            // Early and late swings count the same through Mathf.Abs.
            OnJudge(JudgeCode(Mathf.Abs(frames), BatStat(batNum).CRIlength));
        }
        else if (frames > BAD_FRAMES)
        {
            // With no tap, the ball is judged b once it is more than 24 frames (0.4 s) past
            // arrival.
            OnJudge("b");
        }
    }

    /// <summary>
    /// The judge code of a swing this many frames off the arrival.
    /// </summary>
    private static string JudgeCode(int frames, int criLength)
    {
        // Perfect is checked first, so a CRIlength above 10 also covers great's whole range.
        if (frames <= criLength)
        {
            return "p";
        }
        if (frames <= GREAT_FRAMES)
        {
            return "g";
        }
        // Past GOOD_FRAMES, a swing is t: a miss, but still counted as a swing.
        return frames <= GOOD_FRAMES ? "o" : "t";
    }

    private void OnJudge(string code)
    {
        isBallLive = false;
        // t and b are misses; p, g and o are hits.
        bool isHit = code != "t" && code != "b";
        if (isHit && data.playingSp >= 1)
        {
            // A full gauge turns any hit into a special, s, whatever its timing.
            code = "s";
        }
        // The ball count and the judge list grow for every ball, hit or miss.
        data.playingBallCount++;
        data.playingJudgeList.Add(code);
        uiController.SetBallNum(isRevenge ? data.playingBallCount : BALL_NUM - data.playingBallCount);
        // A ball with no swing shows no judge.
        if (code != "b")
        {
            uiController.ShowJudge(code);
        }
        if (isHit)
        {
            data.playingComboNum++;
            data.playingMaxCombo = Mathf.Max(data.playingMaxCombo, data.playingComboNum);
            if (data.playingComboNum >= 2)
            {
                uiController.ShowCombo(data.playingComboNum);
            }
            // A special empties the gauge; any other hit adds 0.2, capped at 1.
            data.playingSp = code == "s" ? 0 : Mathf.Min(1f, data.playingSp + SP_PLUS);
            uiController.SetSpGauge(data.playingSp, code != "s");
            pitcherManager.Hit();
            // hitCode is read by OnExplotion when HitBallManager raises its event.
            hitCode = code;
            hitBallManager.HitBall(code);
        }
        else
        {
            data.playingComboNum = 0;
            uiController.HideCombo();
            pitcherManager.Strike();
            // A miss costs the bat the enemy's ATK.
            BatDamage(enemy.ATK);
        }
        // Saved after every ball, so a quit mid-match resumes from here.
        GameManager.Instance.SetGameDataPlaying();
    }

    /// <summary>
    /// The UFO's damage from the bat: STR, times CRI_POWER for a perfect and again SP_POWER for a
    /// special; a good hit does half.
    /// </summary>
    private static int Damage(string code, int str, float criPower)
    {
        // Example with STR 10 and CRIpower 1.5: s gives 30, p gives 15, g gives 10 and o gives 5,
        // each floored.
        switch (code)
        {
            case "s":
                return Mathf.FloorToInt(str * criPower * SP_POWER);
            case "p":
                return Mathf.FloorToInt(str * criPower);
            case "o":
                return Mathf.FloorToInt(str * GOOD_POWER);
        }
        return str;
    }

    private void OnExplotion()
    {
        BatData bat = BatStat(batNum);
        int before = data.playingEnemyHp;
        // Damage is capped at the UFO's remaining HP, so the totals never count overkill.
        int dmg = Mathf.Min(Damage(hitCode, bat.STR, bat.CRIpower), before);
        data.playingEnemyHp -= dmg;
        // Added in normal stages too, where Finish uses the HP taken instead.
        data.playingChallengeAllDamageNum += dmg;
        List<SoundData> seList = new List<SoundData>() {SoundData.SE_GAME_UFO_DAMAGE_SP, SoundData.SE_GAME_UFO_DAMAGE_P,
            SoundData.SE_GAME_UFO_DAMAGE_G1, SoundData.SE_GAME_UFO_DAMAGE_G2};
        // The hit's index in "spgo" (s 0, p 1, g 2, o 3) picks the matching sound.
        SoundManager.Instance.PlaySE(seList["spgo".IndexOf(hitCode)]);
        ufoManager.Damage();
        pitcherManager.Damage();
        uiController.SetEnemyHpGauge(data.playingEnemyHp, before, dmg, true);
        GameManager.Instance.SetGameDataPlaying();
        if (data.playingEnemyHp <= 0)
        {
            UfoDown();
        }
        else
        {
            // A UFO that survives the last normal ball ends the match as a loss.
            CheckBallOut();
        }
    }

    /// <summary>
    /// The challenge goes on to the next opponent; the last one down wins.
    /// </summary>
    private void UfoDown()
    {
        pitcherManager.Lose();
        // Before the eleventh opponent the challenge continues; downing the eleventh, or the UFO
        // of a normal stage, is a win.
        if (isRevenge && Opponent < OPPONENT_NUM)
        {
            isChanging = true;
            // OnNextOpponent runs the next time UfoManager raises myEvent after Destruction.
            ufoManager.myEvent.AddListener(OnNextOpponent);
        }
        else
        {
            isEnd = true;
            SoundManager.Instance.PlaySE(SoundData.SE_GAME_WIN);
            ufoManager.myEvent.AddListener(OnWin);
        }
        ufoManager.Destruction();
    }

    private void OnNextOpponent()
    {
        ufoManager.myEvent.RemoveListener(OnNextOpponent);
        // The opponent advances and HP refills to the same enemy.HP, since only Start looks enemy
        // up.
        data.playingChallengeStageNum++;
        data.playingEnemyHp = enemy.HP;
        GameManager.Instance.SetGameDataPlaying();
        // SetOpponent adds OnAppear, which clears isChanging and lets PitchLoop go on.
        SetOpponent();
    }

    private void OnAppear()
    {
        ufoManager.myEvent.RemoveListener(OnAppear);
        ufoManager.Idle();
        isChanging = false;
    }

    private void OnWin()
    {
        ufoManager.myEvent.RemoveListener(OnWin);
        Finish(true);
    }

    private void BatDamage(int atk)
    {
        int before = BatHp;
        // Capped at the HP left, so the bat damage total counts only HP actually lost.
        int dmg = Mathf.Min(atk, before);
        BatHp = before - dmg;
        data.playingChallengeAllBatDamageNum += dmg;
        SoundManager.Instance.PlaySE(SoundData.SE_GAME_BATTER_HIT_B_EXPLOSION);
        uiController.SetBatHpGauge(BatHp, before, dmg, true);
        // A bat still standing ends the match only if that was the last ball of a normal stage.
        if (BatHp > 0)
        {
            CheckBallOut();
            return;
        }
        SoundManager.Instance.PlaySE(SoundData.SE_GAME_BATTER_BREAK);
        // In the challenge, another bat with HP takes over; otherwise the match is lost.
        if (isRevenge && data.playingChallengeBatHpList.Exists(hp => hp > 0))
        {
            StartCoroutine(ChangeBat());
            return;
        }
        Lose();
    }

    /// <summary>
    /// The next bat comes in once the broken one's gauge has drained (ten frames).
    /// </summary>
    private IEnumerator ChangeBat()
    {
        yield return new WaitForSeconds(0.5f);
        // CurrentBat picks the next bat with HP, lastBat first and then the others by number.
        batNum = CurrentBat();
        uiController.ChangeBat(BatStat(batNum).HP, BatHp, data.lastPos, batNum);
        hitBallManager.SetBall(batNum, Opponent == OPPONENT_NUM);
    }

    private void CheckBallOut()
    {
        if (!isRevenge && data.playingBallCount >= BALL_NUM)
        {
            Lose();
        }
    }

    private void Lose()
    {
        isEnd = true;
        pitcherManager.Win();
        SoundManager.Instance.PlaySE(SoundData.SE_GAME_LOSE);
        StartCoroutine(LoseFinish());
    }

    private IEnumerator LoseFinish()
    {
        yield return new WaitForSeconds(1.5f);
        Finish(false);
    }

    /// <summary>
    /// Saves stars, the first clear, coins (COIN times the share of the UFO's HP taken) and, in the
    /// challenge, the high score; then shows the result.
    /// </summary>
    private void Finish(bool isWin)
    {
        GameManager gm = GameManager.Instance;
        uiController.HidePauseButton();
        uiController.HideHud();
        List<string> judgeList = data.playingJudgeList;
        // Damage dealt: in the challenge, the total across all opponents; otherwise, the HP taken
        // from this UFO.
        int dealt = isRevenge ? data.playingChallengeAllDamageNum : enemy.HP - data.playingEnemyHp;
        // Integer division floors the result: with COIN 100 and HP 300, 150 dealt gives 50. In the
        // challenge the total can exceed HP and give more than COIN.
        int coin = enemy.COIN * dealt / enemy.HP;
        // A copy taken before saving, so the result can show the stars as they were.
        List<int> before = new List<int>(data.starList[stage - 1][difficulty - 1]);
        List<int> after = Missions(isWin, data.playingMaxCombo, judgeList, enemy);
        gm.SetGameDataStar(stage, difficulty, after);
        if (isWin)
        {
            gm.SetGameDataStageClear(stage, difficulty);
        }
        gm.SetGameDataCoinNum(true, coin);
        // Back to Normal, so the next Start begins a new run.
        gm.SetLastPlayMode(LastPlayMode.Normal);
        SoundManager.Instance.PlayBGM(isWin ? SoundData.BGM_SCORE_WIN : SoundData.BGM_SCORE_LOSE);
        if (!isRevenge)
        {
            uiController.HideBatHpGauge();
            uiController.HideSpGauge();
            uiController.ShowResult(before, after, new List<string>(judgeList), coin);
            return;
        }
        RevengeScoreData rsd = new RevengeScoreData();
        rsd.AllBall = judgeList.Count;
        rsd.Special = judgeList.FindAll(j => j == "s").Count;
        rsd.Perfect = judgeList.FindAll(j => j == "p").Count;
        rsd.Great = judgeList.FindAll(j => j == "g").Count;
        rsd.Good = judgeList.FindAll(j => j == "o").Count;
        // Bad is whatever is left, both t and b.
        rsd.Bad = rsd.AllBall - rsd.Special - rsd.Perfect - rsd.Great - rsd.Good;
        rsd.MaxCombo = data.playingMaxCombo;
        rsd.UfoDamage = data.playingChallengeAllDamageNum;
        rsd.BatDamage = data.playingChallengeAllBatDamageNum;
        rsd.SetScore(isWin, difficulty);
        rsd.Coin = coin;
        // Only a strictly higher score replaces the stored high score for this difficulty.
        isUpdateScore = rsd.Score > data.highScoreList[difficulty - 1];
        if (isUpdateScore)
        {
            gm.SetGameDataHighScore(difficulty, rsd.Score);
        }
        // The score screen follows through OnShowRevengeModeScoreBG once the result's background
        // is shown.
        uiController.EventShowRevengeModeScoreBG.AddListener(OnShowRevengeModeScoreBG);
        uiController.ShowResultRevenge(before, after, rsd, isWin);
    }

    /// <summary>
    /// 1 per mission cleared by this run: the win, the max combo (MISSION2), the perfect hits
    /// (MISSION3) and a win within MISSION4 balls; the challenge has the first two.
    /// </summary>
    private static List<int> Missions(bool isWin, int maxCombo, List<string> judgeList, EnemyMasterData enemy)
    {
        // Specials count as perfect hits for MISSION3.
        int perfect = judgeList.FindAll(j => j == "p" || j == "s").Count;
        // The third and fourth slots stay 0 in the challenge.
        List<int> list = new List<int>() {isWin ? 1 : 0, maxCombo >= enemy.MISSION2 ? 1 : 0, 0, 0};
        if (enemy.STAGE != CHALLENGE_STAGE)
        {
            list[2] = perfect >= enemy.MISSION3 ? 1 : 0;
            // Example with a MISSION4 of 15: a win on the 12th ball counts, and a win on the 16th
            // does not.
            list[3] = isWin && judgeList.Count <= enemy.MISSION4 ? 1 : 0;
        }
        return list;
    }

    private void OnShowRevengeModeScoreBG()
    {
        uiController.EventShowRevengeModeScoreBG.RemoveListener(OnShowRevengeModeScoreBG);
        uiController.ShowScoreRevenge(isUpdateScore);
    }

    private void OnPause()
    {
        // Time stops until the window closes; OnResume and OnRetire both remove both listeners, so
        // the next pause adds them only once.
        Time.timeScale = 0;
        uiGameWindowController.EventOnClose.AddListener(OnResume);
        uiGameWindowController.EventOnHome.AddListener(OnRetire);
        uiGameWindowController.OpenWindowPause();
    }

    private void OnResume()
    {
        uiGameWindowController.EventOnClose.RemoveListener(OnResume);
        uiGameWindowController.EventOnHome.RemoveListener(OnRetire);
        Time.timeScale = 1;
        uiController.Resume();
    }

    /// <summary>
    /// Home from the pause window gives the run up and goes back to the map.
    /// </summary>
    private void OnRetire()
    {
        uiGameWindowController.EventOnClose.RemoveListener(OnResume);
        uiGameWindowController.EventOnHome.RemoveListener(OnRetire);
        Time.timeScale = 1;
        // Setting Normal drops the saved run, so the stage starts fresh next time.
        GameManager.Instance.SetLastPlayMode(LastPlayMode.Normal);
        GameManager.Instance.LoadSceneMap();
    }
}
