/*
 * Holds the tallies from one play and turns them into Score. SetScore reads the public counters,
 * so they must be filled in first. It overwrites Score and never changes Coin.
 */
using System.Collections.Generic;
using UnityEngine;

public class RevengeScoreData
{
    public int AllBall = 0;
    public int Special = 0;
    public int Perfect = 0;
    public int Great = 0;
    public int Good = 0;
    public int Bad = 0;
    public int MaxCombo = 0;
    public int UfoDamage = 0;
    public int BatDamage = 0;
    public int Score = 0;
    public int Coin = 0;

    /// <summary>
    /// Base bat damage per difficulty, where difficulty 1 maps to HARD and 4 to HEAVEN.
    /// </summary>
    private const int BASE_DAMAGE_HARD = 27000;
    private const int BASE_DAMAGE_EX = 54400;
    private const int BASE_DAMAGE_HELL = 68000;
    private const int BASE_DAMAGE_HEAVEN = 88600;
    List<int> baseDamageList = new List<int>(){BASE_DAMAGE_HARD, BASE_DAMAGE_EX, BASE_DAMAGE_HELL, BASE_DAMAGE_HEAVEN};

    /// <summary>
    /// Each part divides UfoDamage as an int before multiplying, so the division truncates first.
    /// For example, UfoDamage 1000 with MaxCombo 5 gives a combo part of 1000/10*5 = 500.
    /// </summary>
    public void SetScore( bool isWin, int difficulty )
    {
        // UFOを倒して得た点数
        int baseUfoScore = UfoDamage;
        // コンボによるスコア加算
        int baseMaxComboScore = Mathf.FloorToInt( (baseUfoScore / 10) * MaxCombo );
        // スペシャル比によるスコア加算
        int baseSpecialScore = Mathf.FloorToInt( (baseUfoScore / 4) * Special );
        // パーフェクト比によるスコア加算
        int basePerfectScore = Mathf.FloorToInt( (baseUfoScore / 20) * Perfect );
        // グレート比によるスコア加算
        int baseGreatScore = Mathf.FloorToInt( (baseUfoScore / 100) * Great );
        // バッド判定によるスコア減算
        int baseBadScore = Mathf.FloorToInt( (baseUfoScore / 10) * Bad );

        Score = baseUfoScore + baseMaxComboScore + baseSpecialScore + basePerfectScore + baseGreatScore - baseBadScore;
        // The clamp runs before the win bonuses, and both bonuses are non-negative, so a win
        // cannot lower the score.
        Score = Score < 0 ? 0 : Score;
        
        if( isWin == true )
        {
            // Difficulty 4 and above allows 220 balls. For example, 150 balls on difficulty 2
            // leaves 50 toward the bonus.
            int basePlusBallCountRangeScore = ( difficulty < 4 ) ? 200 - AllBall : 220 - AllBall;
            basePlusBallCountRangeScore = (basePlusBallCountRangeScore >= 0) ? basePlusBallCountRangeScore : 0;
            int plusBallCountRangeScore = Mathf.FloorToInt( (baseUfoScore / 5) * basePlusBallCountRangeScore );

            // Difficulty is 1-based here, and only 1 to 4 index the list; any other value throws.
            int basePlusPenaltyScore = baseDamageList[difficulty - 1] - BatDamage;
            basePlusPenaltyScore = (basePlusPenaltyScore >= 0) ? basePlusPenaltyScore : 0;
            // When UfoDamage is under 10000, the division truncates to zero and no penalty bonus
            // is added.
            int plusPenaltyScore = Mathf.FloorToInt( (baseUfoScore / 10000) * basePlusPenaltyScore );

            Score += plusBallCountRangeScore;
            Score += plusPenaltyScore;
        }
    }
}
