/*
 * Serializable record pairing a nickname with an integer score.
 */
using System;

[Serializable]
public class RankingData
{
    public string nickName = null;
    public int scoreNum = 0;
}
