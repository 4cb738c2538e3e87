/*
 * Serializable container for saved game state: coins and stamina, per-stage progress lists, the
 * last selections, sound and language settings, and a snapshot of a play in progress held in the
 * playing fields. It has no methods, so other code fills and reads these fields directly.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class GameData
{
    public int coin = 0;
    public int stamina;
    public int staminaMax;

    /// <summary>
    /// These lists start as null, so code must create or load them before adding to or indexing
    /// them.
    /// </summary>
    public List<int> stageList = null;
    public List<int> batList = null;
    public List<int> batEvolutionList = null;
    /// <summary>
    /// Three levels of nested int lists, also null until assigned.
    /// </summary>
    public List<List<List<int>>> starList = null;
    public int starAllNum = 0;
    public List<int> missionList = null;
    public List<int> highScoreList = null;

    public int lastStage;
    public List<int> lastDifficultyList = null;
    public int lastBat;
    public int lastPos;
    public int staminaRestTime = 0;
    public string lastTime;

    public int bgm = 0;
    public int se = 0;
    /// <summary>
    /// TxtController indexes its five-sprite list with this value, so only 0 to 4 show a sprite
    /// there.
    /// </summary>
    public int language = 0;

    public int lastPlayMode = 0;

    public int playingBallCount = 0;
    public List<string> playingJudgeList = null;
    public int playingComboNum = 0;
    public int playingMaxCombo = 0;
    public int playingEnemyHp = 0;
    public float playingSp = 0;
    public int playingNormalBatHp = 0;
    public List<int> playingNormalAfterMissionStarList;
    public List<int> playingChallengeBatHpList = null;
    public int playingChallengeStageNum = 0;
    public int playingChallengeIsContinue = 0;
    public int playingChallengeAllDamageNum = 0;
    public List<int> playingChallengeAfterMissionStarList;
    public int playingChallengeAllBatDamageNum = 0;
    public int playingIsBatSelect = 0;

    public int isReview = 0;

    public string NCMBid1 = null;
    public string NCMBid2 = null;
    public string NCMBid3 = null;
    public string NCMBid4 = null;
    public string nickName = null;
}
