using System;
using System.Collections.Generic;

/// <summary>
/// One bat of the bat master data (Resources/MasterData/BatMasterData.json), in bat number order.
/// Stat lists hold one entry per level, 1 to 10; the EVOLUTION stats replace level 10 once the bat
/// has evolved.
/// </summary>
[Serializable]
public class BatMasterData
{
    /// <summary>
    /// Buy price; 0 for the first bat and the two shop bats.
    /// </summary>
    public int PRICE;
    /// <summary>
    /// [level - 1] = the price of the next level.
    /// </summary>
    public List<int> CRI_COST;
    /// <summary>
    /// Evolution price.
    /// </summary>
    public int SKILL_NUM;
    public List<int> HP;
    public List<int> STR;
    public List<float> CRI_POWER;
    public List<int> CRI_LENGTH;
    public int HP_EVOLUTION;
    public int STR_EVOLUTION;
    public float CRI_POWER_EVOLUTION;
    public int CRI_LENGTH_EVOLUTION;
    /// <summary>
    /// The "power" mission reward (1 to 3) that lets this bat evolve.
    /// </summary>
    public int EVOLUTION;
}

/// <summary>
/// The opponent of one stage and difficulty (Resources/MasterData/EnemyMasterData.json).
/// </summary>
[Serializable]
public class EnemyMasterData
{
    public int STAGE;
    public int DIFFICULTY;
    public int HP;
    public int ATK;
    /// <summary>
    /// Coins for bringing the UFO down; a run earns the share of its HP it took.
    /// </summary>
    public int COIN;
    /// <summary>
    /// Mission 2: the max combo to reach (also the challenge's second mission).
    /// </summary>
    public int MISSION2;
    /// <summary>
    /// Mission 3: the perfect hits (specials count) to make.
    /// </summary>
    public int MISSION3;
    /// <summary>
    /// Mission 4: win within this many balls.
    /// </summary>
    public int MISSION4;
}

/// <summary>
/// One mission of the mission list (Resources/MasterData/MissionMasterData.json): reached at
/// starNum stars, it pays value of type "coin", "stamina" or "power".
/// </summary>
[Serializable]
public class MissionMasterData
{
    public int starNum;
    public string type;
    public int value;
}
