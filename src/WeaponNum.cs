/// <summary>
/// Bat numbers (1-based, as GameData.batList is counted) that the armory treats apart.
/// </summary>
public class WeaponNum
{
    /// <summary>
    /// The two bats sold in the shop rather than for coins.
    /// </summary>
    public enum WEAPON_NUMBER
    {
        ANNAORTHER = 11,
        OPTIONBAT = 12,
    }
}
