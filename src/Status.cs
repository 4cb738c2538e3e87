/// <summary>
/// A mission's state in GameData.missionList: KEEP not reached yet, SEE reached and waiting to be
/// claimed, DONE claimed.
/// </summary>
public enum Status
{
    KEEP = 0,
    SEE = 1,
    DONE = 2,
}
