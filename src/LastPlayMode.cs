/// <summary>
/// How the last run ended: Normal when it finished; any other value means a run was left
/// unfinished and the map offers to restart it.
/// </summary>
public enum LastPlayMode
{
    Normal = 0,
    /// <summary>
    /// A stage or challenge run is under way; GameData's playing fields hold it.
    /// </summary>
    Playing = 1,
}
