/*
 * Checks the map scene a returning player lands on: header, footer and stage detail, choice of
 * stage and difficulty, stage opening, the stamina cost of Play, the armory switch and stamina
 * recovery. OpenMap edits GameData before the restart, so each test starts the map from its own
 * save. Assertions read GameData, active objects and the screen dump. In that dump a UI element
 * appears as its name followed by its image, sprite, slider or anim.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MapTests
    {
        // A returning player's launch: the save is prepared and saved through a setter, then the
        // title loads the map.
        public static GameRun OpenMap(Action<GameData> prepare = null)
        {
            GameRun run = new GameRun();
            // FirstPlay 1 skips the first-launch path, which goes straight into the tutorial game.
            GameRun.Manager.FirstPlay = 1;
            // The callback edits the save before it is stored; null keeps the default save.
            prepare?.Invoke(GameRun.Manager.GameData);
            GameRun.Manager.SetGameDataLastStage(GameRun.Manager.GameData.lastStage);
            // The restart loads the map from the stored save, and the five-second wait covers the
            // title.
            run.Restart();
            run.Wait(5);
            Assert.Equal("MapScene", Engine.ActiveScene);
            return run;
        }

        public static bool Active(string path)
        {
            return Engine.FindActive(path) != null;
        }

        [Fact]
        public void ANewSaveOpensTheMapWithHeaderFooterAndTheLastStageDetail()
        {
            // Only mission 2 of stage 1 on the first difficulty has a star, so Mission1/star stays
            // hidden and Mission2/star shows.
            using (GameRun run = OpenMap(d => d.starList[0][0][1] = 1))
            {
                Assert.Equal("10/10", Engine.FindActive("StaminaGauge").GetComponent<Slider>().value + "/" + Engine.FindActive("StaminaGauge").GetComponent<Slider>().maxValue);
                // With the gauge full at 10, the recovery countdown is hidden.
                Assert.False(Active("StaminaCount"));
                Assert.Contains("CoinNum1 image=Num0", run.Screen());
                foreach (string button in new[] { "ButtonBattleOn", "ButtonWeapon", "ButtonMission", "ButtonSetting", "ButtonShop" })
                {
                    Assert.True(Active("Fotter/" + button), button);
                }
                Assert.True(Active("stage1/selectedArrow"));
                // On a new save stage 2 is locked and both selection marks stay on stage 1.
                Assert.True(Active("stage2/iconLock"));
                Assert.True(Active("stage1/selectedLight") && !Active("stage2/selectedLight"));
                Assert.True(Active("StageTitle/title1"));
                Assert.True(Active("FrameTopEasy"));
                // Only Easy is open on an uncleared stage, and it costs one stamina.
                Assert.True(Active("ButtonNormalDisable") && Active("ButtonHardDisable") && Active("ButtonExDisable"));
                Assert.False(Active("Mission1/star"));
                Assert.True(Active("Mission2/star"));
                Assert.Contains("StaminaCost image=Num1", run.Screen());

                // The map's music asked for again while it fades out starts again once faded.
                SoundManager.Instance.FadeOutBGM(2f);
                SoundManager.Instance.PlayBGM(SoundData.BGM_MAP, 2f);
                run.Wait(1);
                // The map track logs two start lines: one at load and one after the fade.
                Assert.Equal(2, run.Log.Count(l => l.Contains("sound: music That's How We Do")));
                run.NoErrors();
            }
        }

        [Fact]
        public void AStageAndADifficultyAreChosenLockedOnesRefuseAndTheChoiceSurvivesARestart()
        {
            // Stage 1 is cleared and stage 2 is open but not cleared.
            using (GameRun run = OpenMap(d => { d.stageList[0] = 1; d.stageList[1] = 0; }))
            {
                // Stage 3 and Normal are both locked, so neither click moves lastStage off 1.
                run.Do("click stage3", "click ButtonNormalDisable", "wait 1");
                Assert.Equal(1, GameRun.Manager.GameData.lastStage);

                run.Do("click stage2", "wait 1");
                Assert.Equal(2, GameRun.Manager.GameData.lastStage);
                Assert.True(Active("StageTitle/title2"));
                Assert.Contains("Bg sprite=Bg2", run.Screen());
                // Normal stays disabled on stage 2 because that stage is not cleared yet.
                Assert.True(Active("ButtonNormalDisable"));

                // On cleared stage 1, Normal is open and costs two stamina.
                run.Do("click stage1", "wait 1", "click ButtonNormal", "wait 1");
                Assert.True(Active("FrameTopNormal"));
                Assert.Contains("StaminaCost image=Num2", run.Screen());

                // A restart reloads the save, and stage 1 with difficulty 2 (Normal) comes back
                // selected.
                run.Restart();
                run.Wait(5);
                Assert.Equal(1, GameRun.Manager.GameData.lastStage);
                Assert.Equal(2, GameRun.Manager.GameData.lastDifficultyList[0]);
                Assert.True(Active("FrameTopNormal"));
                run.NoErrors();
            }
        }

        [Fact]
        public void TheChallengeStageShowsItsHighScoreTwoMissionsAndTheRankingButton()
        {
            using (GameRun run = OpenMap(d => { d.lastStage = 11; d.stageList[10] = 1; d.highScoreList[0] = 12345; }))
            {
                Assert.True(Active("StageTitle/titleChallenge") && Active("titleChallengeBg"));
                Assert.False(Active("Bg"));
                Assert.False(Active("MissionStage"));
                string screen = run.Screen();
                // 12345 puts 1 in the ten-thousands, 2 in the thousands, 3 in the hundreds and 5
                // in the ones; the hundred-thousands digit is hidden because 12345 has none.
                foreach (string digit in new[] { "HighScoreNum10t image=Num1", "HighScoreNum1t image=Num2", "HighScoreNum100 image=Num3", "HighScoreNum1 image=Num5" })
                {
                    Assert.Contains(digit, screen);
                }
                Assert.False(Active("HighScoreNum100t"));
                Assert.True(Active("MissionRevenge1") && Active("MissionRevenge2") && Active("ButtonRanking"));
                // With stage 11 cleared, the live Ex button shows instead of its disabled version.
                Assert.True(Active("ButtonEx"));
                run.NoErrors();
            }
        }

        [Fact]
        public void AfterAClearTheNextStageOpensWithItsAnimation()
        {
            // Stage 1 is cleared and stage 2 is left at 0, so stage 2's opening plays once the map
            // has loaded.
            using (GameRun run = OpenMap(d => d.stageList[0] = 1))
            {
                Assert.Equal(0, GameRun.Manager.GameData.stageList[1]);
                run.Wait(1.5f);
                Assert.Contains("openAnimation image=none anim=open", run.Screen());
                Assert.True(run.TimeOf("sound: PUZZLE_Success_Brass_Fanfare") > 0);
                run.Wait(2);
                // Once the animation ends, stage 2 can be selected.
                run.Do("click stage2", "wait 1");
                Assert.Equal(2, GameRun.Manager.GameData.lastStage);
                run.NoErrors();
            }
        }

        [Fact]
        public void PlaySpendsTheCostFadesTheMusicAndLoadsTheGame()
        {
            // Easy (1) on stage 1 takes one of the ten stamina points.
            using (GameRun run = OpenMap(d => d.lastDifficultyList[0] = 1))
            {
                run.Do("click ButtonPlayBall", "wait 0.5");
                Assert.Equal(9, GameRun.Manager.GameData.stamina);
                // Pressing Play stops the map music and shows the run animation; the game scene
                // loads 2.5 s later.
                Assert.True(run.TimeOf("sound: stop That's How We Do") > 0);
                Assert.True(Active("runAnimation"));
                run.Wait(2.5f);
                Assert.Equal("GameScene", Engine.ActiveScene);
                run.NoErrors();
            }
        }

        [Fact]
        public void WithTooLittleStaminaPlayIsDisabledAndTheVideoGivesTwoThatPlayOnce()
        {
            // Stamina 0 is below Easy's cost of one.
            using (GameRun run = OpenMap(d => d.stamina = 0))
            {
                Assert.False(Active("ButtonPlayBall"));
                Assert.True(Active("ButtonPlayBallDisable") && Active("FukidashiAd"));
                // The video reward adds two stamina and its bubble goes away.
                run.Do("click FukidashiAd", "wait 2");
                Assert.Equal(2, GameRun.Manager.GameData.stamina);
                Assert.True(Active("ButtonPlayBall"));
                Assert.False(Active("FukidashiAd"));
                run.Do("click ButtonPlayBall");
                // One click plays the decide sound exactly once and takes one stamina, from 2 to
                // 1.
                Assert.Single(run.Log, l => l.EndsWith("sound: " + SoundData.SE_UI_COMMON_BUTTON_DECIDE.sName));
                Assert.Equal(1, GameRun.Manager.GameData.stamina);
                run.NoErrors();
            }
        }

        [Fact]
        public void TheFooterSwitchesBetweenMapAndArmory()
        {
            using (GameRun run = OpenMap())
            {
                // Each footer button swaps the map and armory panels and marks its own button as
                // on.
                run.Do("click ButtonWeapon", "wait 1");
                Assert.True(Active("UiWeapon") && Active("ButtonWeaponOn") && Active("ButtonBattle"));
                Assert.False(Active("UiMap"));
                run.Do("click ButtonBattle", "wait 1");
                Assert.True(Active("UiMap") && Active("ButtonBattleOn"));
                Assert.False(Active("UiWeapon"));
                run.NoErrors();
            }
        }

        [Fact]
        public void StaminaRecoversOnePointPer599SecondsAlsoWhileAway()
        {
            // Five stamina, 100 s left on the running period, last saved 700 s ago.
            using (GameRun run = OpenMap(d => { d.stamina = 5; d.staminaRestTime = 100; d.lastTime = DateTime.Now.AddSeconds(-700).ToString(); }))
            {
                // 700 s away: one full period and 101 s more than the 100 s that were left.
                Assert.Equal(7, GameRun.Manager.GameData.stamina);
                // 100 s and then one 599 s period give two points; the 1 s left over leaves 598 s,
                // and the range allows for seconds spent loading.
                Assert.InRange(GameRun.Manager.GameData.staminaRestTime, 590, 598);
                Assert.True(Active("StaminaCount"));

                // Waiting out the rest of the period while playing adds the next point.
                run.Wait(GameRun.Manager.GameData.staminaRestTime + 1);
                Assert.Equal(8, GameRun.Manager.GameData.stamina);
                run.NoErrors();
            }
        }
    }
}
