/// <summary>
/// One bat at one level, read from its bat master data: the stats the armory gauges show and the
/// prices its buttons show. HomeController charges the same master data (PRICE,
/// CRI_COST[level - 1], SKILL_NUM), so the price shown is the price charged.
/// </summary>
public class BatData
{
    public int HP;
    public int STR;
    public float CRIpower;
    public int CRIlength;
    public int PRICE;
    public int LevelupPlice;
    public int SKILLNUM;

    /// <summary>
    /// batNum is 1-based. A bat not owned (level 0) shows its level 1 stats, as HomeController
    /// prices level 0 as level 1; an evolved bat has its evolution stats. Level 10 has no
    /// level-up price (0).
    /// </summary>
    public void SetBatData(int batNum, int batLv, bool isEvolution)
    {
        BatMasterData master = GameManager.Instance.GetBatMasterDatas()[batNum - 1];
        int lv = batLv == 0 ? 1 : batLv;

        if (isEvolution)
        {
            HP = master.HP_EVOLUTION;
            STR = master.STR_EVOLUTION;
            CRIpower = master.CRI_POWER_EVOLUTION;
            CRIlength = master.CRI_LENGTH_EVOLUTION;
        }
        else
        {
            HP = master.HP[lv - 1];
            STR = master.STR[lv - 1];
            CRIpower = master.CRI_POWER[lv - 1];
            CRIlength = master.CRI_LENGTH[lv - 1];
        }

        PRICE = master.PRICE;
        LevelupPlice = lv - 1 < master.CRI_COST.Count ? master.CRI_COST[lv - 1] : 0;
        SKILLNUM = master.SKILL_NUM;
    }
}
