using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using com.norriria.gameworks;

/// <summary>
/// Owns the save and the master data. It sits in the title scene and is kept across scene loads.
/// The save lives in XPlayerPrefs as JSON (GameData, ShopData) and numbers (FirstPlay, AllClear,
/// NumShowTutorial); every setter writes it at once.
/// </summary>
public class GameManager : SingletonMonoBehaviour<GameManager>
{
    private const string KEY_GAME_DATA = "GameData";
    private const string KEY_SHOP_DATA = "ShopData";
    private const string KEY_FIRST_PLAY = "FirstPlay";
    private const string KEY_ALL_CLEAR = "AllClear";
    private const string KEY_NUM_SHOW_TUTORIAL = "NumShowTutorial";

    private const string MASTER_DATA_PATH = "MasterData/";

    private const int STAGE_NUM = 11;
    private const int DIFFICULTY_NUM = 4;
    private const int MISSION_NUM = 4;
    private const int BAT_NUM = 12;
    private const int STAMINA_MAX_DEFAULT = 10;
    private const int STAMINA_REST_TIME_DEFAULT = 599;

    private GameData gameData;
    private ShopData shopData;
    private string savedJson;

    private List<BatMasterData> batMasterDatas;
    private List<EnemyMasterData> enemyMasterDatas;
    private List<MissionMasterData> missionMasterDatas;
    private List<List<int>> stageStaminaDatas;

    public bool isBatMasterDataLoaded = false;
    public bool isEnemyMasterDataLoaded = false;
    public bool isMissionMasterDataLoaded = false;

    void Awake()
    {
        // A second copy removes itself, so the one from the title scene keeps the save.
        if (this != Instance)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        SetBatMasterDatas();
        SetEnemyMasterDatas();
        SetMissionMasterDatas();
        GameIAPManager.Init();
        GameworksTrackerMgr.Instance.Init();
        GameConsts.CheckJailBroken();
    }

    #region セーブデータ
    /// <summary>
    /// The live save; read before SaveDataLoad, it loads first.
    /// </summary>
    public GameData GameData
    {
        get
        {
            if (gameData == null)
            {
                SaveDataLoad();
            }
            return gameData;
        }
    }

    public ShopData ShopData
    {
        get
        {
            if (shopData == null)
            {
                SaveDataLoad();
            }
            return shopData;
        }
    }

    /// <summary>
    /// 0 until the first game has been played.
    /// </summary>
    public int FirstPlay
    {
        get { return XPlayerPrefs.GetInt(KEY_FIRST_PLAY, 0); }
        set { SaveInt(KEY_FIRST_PLAY, value); }
    }

    public int AllClear
    {
        get { return XPlayerPrefs.GetInt(KEY_ALL_CLEAR, 0); }
        set { SaveInt(KEY_ALL_CLEAR, value); }
    }

    public int NumShowTutorial
    {
        get { return XPlayerPrefs.GetInt(KEY_NUM_SHOW_TUTORIAL, 0); }
        set { SaveInt(KEY_NUM_SHOW_TUTORIAL, value); }
    }

    private void SaveInt(string key, int value)
    {
        XPlayerPrefs.SetInt(key, value);
        XPlayerPrefs.Save();
    }

    /// <summary>
    /// Reads the save; a new player gets the default data, which is saved at once.
    /// </summary>
    public void SaveDataLoad()
    {
        CustomDebug.log("[GameManager] SaveDataLoad");

        string gameJson = XPlayerPrefs.GetString(KEY_GAME_DATA, "");
        string shopJson = XPlayerPrefs.GetString(KEY_SHOP_DATA, "");
        gameData = gameJson == "" ? CreateGameData() : FrameworkUtils.JsonDeserialize<GameData>(gameJson);
        shopData = shopJson == "" ? new ShopData() : FrameworkUtils.JsonDeserialize<ShopData>(shopJson);
        UpdateMissionList();
    }

    /// <summary>
    /// Missions not yet claimed follow the star count: SEE once starAllNum reaches the mission's
    /// starNum, else KEEP. Called on load and wherever stars change.
    /// </summary>
    private void UpdateMissionList()
    {
        List<MissionMasterData> missions = GetMissionMasterDatas();
        for (int i = 0; i < missions.Count; i++)
        {
            if (GameData.missionList[i] != (int)Status.DONE)
            {
                GameData.missionList[i] = (int)(GameData.starAllNum >= missions[i].starNum ? Status.SEE : Status.KEEP);
            }
        }
        Save();
    }

    private GameData CreateGameData()
    {
        GameData data = new GameData();
        data.stamina = STAMINA_MAX_DEFAULT;
        data.staminaMax = STAMINA_MAX_DEFAULT;
        data.staminaRestTime = STAMINA_REST_TIME_DEFAULT;
        data.lastTime = DateTime.Now.ToString();

        // 0 = open with no difficulty cleared, 9 = locked.
        data.stageList = new List<int>();
        data.lastDifficultyList = new List<int>();
        data.starList = new List<List<List<int>>>();
        for (int i = 0; i < STAGE_NUM; i++)
        {
            data.stageList.Add(i == 0 ? 0 : 9);
            data.lastDifficultyList.Add(1);
            List<List<int>> stars = new List<List<int>>();
            for (int j = 0; j < DIFFICULTY_NUM; j++)
            {
                stars.Add(new List<int>(new int[MISSION_NUM]));
            }
            data.starList.Add(stars);
        }

        data.batList = new List<int>(new int[BAT_NUM]);
        data.batList[0] = 1;
        data.batEvolutionList = new List<int>(new int[BAT_NUM]);
        data.missionList = new List<int>(new int[GetMissionMasterDatas().Count]);
        data.highScoreList = new List<int>(new int[DIFFICULTY_NUM]);

        data.lastStage = 1;
        data.lastBat = 1;
        data.bgm = 1;
        data.se = 1;
        data.lastPlayMode = (int)LastPlayMode.Normal;
        data.nickName = "";
        data.NCMBid1 = "";
        data.NCMBid2 = "";
        data.NCMBid3 = "";
        data.NCMBid4 = "";
        return data;
    }

    /// <summary>
    /// Skipped when nothing changed, since the stamina clock sets its values every frame.
    /// </summary>
    private void Save()
    {
        string gameJson = FrameworkUtils.JsonSerialize(gameData, needEncrypt: false);
        string shopJson = FrameworkUtils.JsonSerialize(shopData, needEncrypt: false);
        if (gameJson + shopJson == savedJson)
        {
            return;
        }
        savedJson = gameJson + shopJson;
        XPlayerPrefs.SetString(KEY_GAME_DATA, gameJson);
        XPlayerPrefs.SetString(KEY_SHOP_DATA, shopJson);
        XPlayerPrefs.Save();
    }
    #endregion

    #region マスターデータ
    private T LoadMasterData<T>(string name)
    {
        TextAsset asset = Resources.Load<TextAsset>(MASTER_DATA_PATH + name);
        return FrameworkUtils.JsonDeserialize<T>(asset.text);
    }

    public void SetBatMasterDatas()
    {
        batMasterDatas = LoadMasterData<List<BatMasterData>>("BatMasterData");
        isBatMasterDataLoaded = true;
    }

    public void SetEnemyMasterDatas()
    {
        enemyMasterDatas = LoadMasterData<List<EnemyMasterData>>("EnemyMasterData");
        isEnemyMasterDataLoaded = true;
    }

    public void SetMissionMasterDatas()
    {
        missionMasterDatas = LoadMasterData<List<MissionMasterData>>("MissionMasterData");
        isMissionMasterDataLoaded = true;
    }

    public List<BatMasterData> GetBatMasterDatas()
    {
        if (batMasterDatas == null)
        {
            SetBatMasterDatas();
        }
        return batMasterDatas;
    }

    public List<EnemyMasterData> GetEnemyMasterDatas()
    {
        if (enemyMasterDatas == null)
        {
            SetEnemyMasterDatas();
        }
        return enemyMasterDatas;
    }

    public List<MissionMasterData> GetMissionMasterDatas()
    {
        if (missionMasterDatas == null)
        {
            SetMissionMasterDatas();
        }
        return missionMasterDatas;
    }

    /// <summary>
    /// [stage - 1][difficulty - 1] = the stamina a play costs.
    /// </summary>
    public List<List<int>> GetStageStaminaDatas()
    {
        if (stageStaminaDatas == null)
        {
            stageStaminaDatas = LoadMasterData<List<List<int>>>("StageStaminaData");
        }
        return stageStaminaDatas;
    }
    #endregion

    #region セッター
    public void SetGameDataLastStage(int stage)
    {
        GameData.lastStage = stage;
        Save();
    }

    public void SetGameDataLastDifficulty(int difficulty)
    {
        GameData.lastDifficultyList[GameData.lastStage - 1] = difficulty;
        Save();
    }

    /// <summary>
    /// Opens the stage after the last one (9 = locked becomes 0 = open).
    /// </summary>
    public void SetGameDataStageOpen()
    {
        GameData.stageList[GameData.lastStage] = 0;
        Save();
    }

    public void SetGameDataLastBat(int bat)
    {
        GameData.lastBat = bat;
        Save();
    }

    public void SetGameDataBatList(int batNum, int level)
    {
        GameData.batList[batNum - 1] = level;
        Save();
    }

    /// <summary>
    /// 2 = evolved.
    /// </summary>
    public void SetGameDataBatEvolutionList(int batNum)
    {
        GameData.batEvolutionList[batNum - 1] = 2;
        Save();
    }

    /// <summary>
    /// A "power" reward: the bats of that power level may now evolve (0 becomes 1).
    /// </summary>
    public void SetGameDataBatEvolutionEnable(int value)
    {
        List<BatMasterData> bats = GetBatMasterDatas();
        for (int i = 0; i < bats.Count; i++)
        {
            if (bats[i].EVOLUTION == value && GameData.batEvolutionList[i] == 0)
            {
                GameData.batEvolutionList[i] = 1;
            }
        }
        Save();
    }

    public void SetGameDataCoinNum(bool isPlus, int num)
    {
        GameData.coin += isPlus ? num : -num;
        Save();
    }

    public void SetGameDataStamina(int num, bool isPlus)
    {
        GameData.stamina += isPlus ? num : -num;
        Save();
    }

    public void SetGameDataStaminaDirect(int num)
    {
        GameData.stamina = num;
        Save();
    }

    public void SetGameDataStaminaRestTime(int sec)
    {
        GameData.staminaRestTime = sec;
        Save();
    }

    public void SetGameDataLastTime(string time)
    {
        GameData.lastTime = time;
        Save();
    }

    /// <summary>
    /// A "stamina" reward raises the maximum by the value.
    /// </summary>
    public void SetGameDataStaminaMax(int value)
    {
        GameData.staminaMax += value;
        Save();
    }

    public void SetGameDataMissionIncentiveGetDone(int missionNum)
    {
        GameData.missionList[missionNum] = (int)Status.DONE;
        Save();
    }

    /// <summary>
    /// true = off, stored as 0.
    /// </summary>
    public void SetGameDataBgm(bool isOff)
    {
        GameData.bgm = isOff ? 0 : 1;
        Save();
    }

    public void SetGameDataSe(bool isOff)
    {
        GameData.se = isOff ? 0 : 1;
        Save();
    }

    public void SetGameDataLanguage(int language)
    {
        GameData.language = language;
        Save();
    }

    public void SetGameDataNickName(string nickName)
    {
        GameData.nickName = nickName;
        Save();
    }

    /// <summary>
    /// The id of the player's ranking record of a difficulty (NCMBid1..4).
    /// </summary>
    public void SetGameDataNCMBid(int difficulty, string id)
    {
        switch (difficulty)
        {
            case 1:
                GameData.NCMBid1 = id;
                break;
            case 2:
                GameData.NCMBid2 = id;
                break;
            case 3:
                GameData.NCMBid3 = id;
                break;
            case 4:
                GameData.NCMBid4 = id;
                break;
        }
        Save();
    }

    public void SetGameDataIsReview()
    {
        GameData.isReview = 1;
        Save();
    }

    public void SetLastPlayMode(LastPlayMode mode)
    {
        GameData.lastPlayMode = (int)mode;
        Save();
    }

    /// <summary>
    /// A paid purchase: its ShopData flag (1 = bought) and the PlayerPrefs key the map reads.
    /// </summary>
    public void SetShopDataPurchased(string productId)
    {
        if (productId == ShopData.ID_CoinX3NoAd)
        {
            ShopData.CoinX3NoAd = 1;
            PlayerPrefs.SetString("noad", "true");
        }
        else if (productId == ShopData.ID_ThunderBat)
        {
            ShopData.ThunderBat = 1;
            PlayerPrefs.SetString("thunderbat", "true");
        }
        else if (productId == ShopData.ID_LegendBat)
        {
            ShopData.LegendBat = 1;
            PlayerPrefs.SetString("legendbat", "true");
        }
        PlayerPrefs.Save();
        Save();
    }

    /// <summary>
    /// 0 = right-handed batter, 1 = left-handed.
    /// </summary>
    public void SetGameDataLastPos(int pos)
    {
        GameData.lastPos = pos;
        Save();
    }

    /// <summary>
    /// Saves the run that the game scene keeps in the playing fields.
    /// </summary>
    public void SetGameDataPlaying()
    {
        Save();
    }

    /// <summary>
    /// Adds the stars of the missions cleared (1) to the stage's difficulty; starAllNum counts
    /// every star held.
    /// </summary>
    public void SetGameDataStar(int stage, int difficulty, List<int> clearList)
    {
        List<int> stars = GameData.starList[stage - 1][difficulty - 1];
        for (int i = 0; i < clearList.Count; i++)
        {
            if (clearList[i] == 1)
            {
                stars[i] = 1;
            }
        }
        int all = 0;
        GameData.starList.ForEach(s => s.ForEach(d => d.ForEach(n => all += n)));
        GameData.starAllNum = all;
        UpdateMissionList();
    }

    /// <summary>
    /// A first clear of a difficulty raises the stage's count of difficulties cleared.
    /// </summary>
    public void SetGameDataStageClear(int stage, int difficulty)
    {
        if (GameData.stageList[stage - 1] < difficulty)
        {
            GameData.stageList[stage - 1] = difficulty;
        }
        Save();
    }

    public void SetGameDataHighScore(int difficulty, int score)
    {
        GameData.highScoreList[difficulty - 1] = score;
        Save();
    }
    #endregion

    public void ReviewPlease()
    {
        Application.OpenURL(GameConsts.GAME_REVIEW_URL);
    }

    public void LoadSceneMap()
    {
        SceneManager.LoadScene("MapScene");
    }

    public void LoadSceneGame()
    {
        SceneManager.LoadScene("GameScene");
    }

    #region 分析
    public void AnalyticsAdCoin()
    {
        SendEvent("AdCoin");
    }

    public void AnalyticsAdStamina()
    {
        SendEvent("AdStamina");
    }

    public void AnalyticsBatBuy()
    {
        SendEvent("BatBuy");
    }

    public void AnalyticsBatLevelUp()
    {
        SendEvent("BatLevelUp");
    }

    public void AnalyticsBatPowerUp()
    {
        SendEvent("BatPowerUp");
    }

    private void SendEvent(string eventName)
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("stage", GameData.lastStage);
        properties.Add("bat", GameData.lastBat);
        TapDB.onEvent(eventName, properties);
    }
    #endregion
}
