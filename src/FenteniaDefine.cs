/// <summary>
/// Codes shared by the game's screens.
/// </summary>
public class FenteniaDefine
{
    /// <summary>
    /// How a mission row looks: YET not reached, GET waiting to be claimed, DONE claimed. These are
    /// the codes of Status that GameData.missionList holds.
    /// </summary>
    public enum MissionStatus
    {
        YET = (int)Status.KEEP,
        GET = (int)Status.SEE,
        DONE = (int)Status.DONE,
    }
}
