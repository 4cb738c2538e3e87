/*
 * Plays the challenge stage (stage 11) through Batter and checks what a won run and a lost run
 * leave in GameData and on the result and map screens. Each test drives the match with timed
 * swings, then reads the save and the screen dump.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ChallengeTests
    {
        [Fact]
        public void AWonChallengeBeatsElevenOpponentsAndSetsANewRecord()
        {
            // Bat 12 evolved: a perfect hit does 899 and a special 1798 to UFOs of 1100 HP.
            using (GameRun run = Batter.Play(stage: 11, bat: 12, level: 10, evolved: true))
            {
                Assert.Contains("BallCountRevenge", run.Screen());
                // Each opponent of 1100 HP falls to two perfect hits (899 < 1100 ≤ 1798), so four
                // swings clear two opponents and bring on the third pitcher.
                Batter.Swings(run, 0, 4);
                run.Wait(3);
                Assert.Contains("pitcher3(Clone)", run.Screen());
                Batter.Swings(run, 0, 18);
                run.Wait(5);
                // The stage counter ends at 11, the last of the eleven opponents.
                Assert.Equal(11, Batter.Data.playingChallengeStageNum);
                Assert.Contains("ResultMissionRevenge", run.Screen());

                // 12100 damage, max combo 22, 3 specials, 19 perfects, 22 balls, no bat damage.
                GameData data = Batter.Data;
                Assert.Equal(517050, data.highScoreList[0]);
                // Index 10 is stage 11 and the inner 0 the first difficulty; only its first two
                // missions are starred.
                Assert.Equal(new[] { 1, 1, 0, 0 }, data.starList[10][0]);
                Assert.Equal(1, data.stageList[10]);
                Assert.Equal(4840, data.coin);

                run.Do("click ButtonNext", "wait 10");
                string screen = run.Screen();
                Assert.Contains("HighScore image=none", screen);
                // 517050 has 5 in the hundred-thousands place and 1 in the ten-thousands place,
                // and the map shows the same digits after going home.
                Assert.Contains("HighScoreNum100t image=Num5", screen);
                Assert.True(run.TimeOf("sound: " + SoundData.SE_UI_RESULT_HIGHSCORE.sName) > 0);
                run.Do("click ButtonHome", "wait 2");
                Assert.Equal("MapScene", Engine.ActiveScene);
                Assert.Contains("HighScoreNum100t image=Num5", run.Screen());
                Assert.Contains("HighScoreNum10t image=Num1", run.Screen());
                run.NoErrors();
            }
        }

        [Fact]
        public void ALostChallengeChangesBatsUntilAllAreBroken()
        {
            // Bat 2 at level 1 is owned as a spare, and an earlier high score of 1000 is stored
            // through the setters.
            using (GameRun run = Batter.Play(stage: 11, prepare: m => { m.SetGameDataBatList(2, 1); m.SetGameDataHighScore(1, 1000); }))
            {
                // ATK 65 breaks bat 1 (HP 100) on the second miss, then bat 2 (HP 140) on the third.
                Batter.Swings(run, 0, 2);
                Batter.Swings(run, null, 2);
                run.Wait(2);
                string screen = run.Screen();
                // After the swap, the icon and gauge show bat 2 at its full 140.
                Assert.Contains("IconBat image=Icon2", screen);
                Assert.Contains("BatHpGauge slider=140/140", screen);
                // The third miss brings 195 against 140, which leaves no bat, so the run ends
                // without a win.
                Batter.Swings(run, null, 3);
                run.Wait(4);
                Assert.DoesNotContain("Win image", run.Screen());
                Assert.Contains("ResultScoreRevenge", run.Screen());
                run.Wait(8);
                Assert.DoesNotContain("HighScore image", run.Screen());
                // Two perfect hits stay below the old 1000, so no new record is shown or stored,
                // and stage 11 stays uncleared.
                Assert.Equal(1000, Batter.Data.highScoreList[0]);
                Assert.Equal(9, Batter.Data.coin);
                Assert.Equal(0, Batter.Data.stageList[10]);
                run.NoErrors();
            }
        }
    }
}
