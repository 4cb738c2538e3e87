using System;
using System.Collections.Generic;
using com.norriria.gameworks;

/// <summary>
/// The ranking server: one record per player in each class ("HighScore1".."HighScore4"), the top
/// of a class and a record's rank. Its address is the setting ranking_server.json of the streaming
/// assets.
/// </summary>
public static class RankingClient
{
    [Serializable]
    private class ServerConf
    {
        public string Url;
    }

    [Serializable]
    private class SaveReply
    {
        public string objectId;
    }

    [Serializable]
    private class TopReply
    {
        public List<RankingData> results;
    }

    [Serializable]
    private class RankReply
    {
        public int rank;
    }

    private static void Get<T>(string path, Action<T> onSuccess, Action onFail)
    {
        ServerConf conf = FrameworkUtils.JsonDeserialize<ServerConf>(GWCoreUtils.ReadTextFileFromAssets("ranking_server.json"));
        WelletecAdAdc.HTTPReqJson(conf.Url.TrimEnd('/') + path,
            (string json) => onSuccess(FrameworkUtils.JsonDeserialize<T>(json)),
            (string err) => onFail());
    }

    /// <summary>
    /// Writes the player's name and score into its record (an empty id makes a new record) and
    /// gives back the record's id.
    /// </summary>
    public static void SaveScore(string className, string objectId, string nickName, int score, Action<string> onSuccess, Action onFail)
    {
        Get<SaveReply>("/classes/" + className + "/save?id=" + Uri.EscapeDataString(objectId ?? "")
            + "&name=" + Uri.EscapeDataString(nickName) + "&score=" + score,
            reply => onSuccess(reply.objectId), onFail);
    }

    public static void GetTop(string className, int limit, Action<List<RankingData>> onSuccess, Action onFail)
    {
        Get<TopReply>("/classes/" + className + "/top?limit=" + limit, reply => onSuccess(reply.results), onFail);
    }

    public static void GetRank(string className, string objectId, Action<int> onSuccess, Action onFail)
    {
        Get<RankReply>("/classes/" + className + "/rank?id=" + Uri.EscapeDataString(objectId), reply => onSuccess(reply.rank), onFail);
    }
}
