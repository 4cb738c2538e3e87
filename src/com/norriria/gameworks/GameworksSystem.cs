namespace com.norriria.gameworks
{
    public static class GameworksSystem
    {
        /// <summary>
        /// An ad covering the game pauses it (PAUSE_GAME) and its end lets it live on (LIVE_GAME).
        /// </summary>
        public static void SetGamePauseActive(bool isPause)
        {
            Singleton<GameEventMgr>.Instance.Publish(isPause ? TGlobalEvents.PAUSE_GAME : TGlobalEvents.LIVE_GAME);
        }
    }
}
