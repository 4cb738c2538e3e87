/*
 * Batter plays a match through the game's own commands. Play prepares a save and walks from the
 * map into the game. Swing waits for each pitch by its throw sound and taps at a chosen frame
 * offset from the ball's arrival, and Data reads the live save. MatchTests uses these to check
 * judges, damage, win and loss, the stars and coins on the result screen, the coin video and the
 * no-ads purchase, the interstitial count, pause, the first-launch tutorial and resuming an
 * interrupted run. Damage values follow from the bat and enemy stats given in the tests' comments.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The batter's part of a match, played through the Player's commands.
    internal static class Batter
    {
        /// <summary>
        /// Every public static SoundData field whose name starts with SE_GAME_ENEMY_THROW becomes
        /// the log line that marks a release, so any throw variant counts as a pitch.
        /// </summary>
        private static readonly string[] Throws = typeof(SoundData).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(f => f.Name.StartsWith("SE_GAME_ENEMY_THROW")).Select(f => "sound: " + ((SoundData)f.GetValue(null)).sName).ToArray();

        // A later launch that goes from the map into the game with this stage, difficulty and bat,
        // picks the right-handed batter and waits for the PLAY BALL banner to end.
        public static GameRun Play(int stage = 1, int difficulty = 1, int bat = 1, int level = 1, bool evolved = false,
            System.Action<GameManager> prepare = null)
        {
            GameRun run = new GameRun();
            GameManager m = GameRun.Manager;
            // A returning player, so the tutorial game is skipped.
            m.FirstPlay = 1;
            // For a later stage, SetGameDataStageOpen runs while the previous stage is the last
            // one, and only then is the wanted stage selected; stage 1 needs neither step.
            if (stage > 1)
            {
                m.SetGameDataLastStage(stage - 1);
                m.SetGameDataStageOpen();
            }
            m.SetGameDataLastStage(stage);
            m.SetGameDataLastDifficulty(difficulty);
            // The bat is given at the level and then equipped; evolution is applied only when
            // asked for.
            m.SetGameDataBatList(bat, level);
            m.SetGameDataLastBat(bat);
            if (evolved)
            {
                m.SetGameDataBatEvolutionList(bat);
            }
            // prepare runs after the setters, so it can override any of them before the save is
            // loaded.
            prepare?.Invoke(m);
            run.Restart();
            run.Wait(5);
            // The game scene loads directly from the map. ButtonRight picks the right-handed
            // batter, and 1.6 s lets the banner finish, so the next event is the first pitch.
            GameRun.Manager.LoadSceneGame();
            run.Do("wait 0.1", "click ButtonRight", "wait 1.6");
            return run;
        }

        // Runs to the next pitch's release, then taps offset frames off the ball's arrival (0.5 s
        // after the release); null lets the ball pass.
        public static void Swing(GameRun run, int? offset)
        {
            // Only log lines written after this point are searched, so the throw sound of an
            // earlier pitch is not matched again.
            int seen = run.Log.Count;
            for (int i = 0; !run.Log.Skip(seen).Any(l => Throws.Any(l.EndsWith)); i++)
            {
                // 600 steps without a throw fail the test instead of looping forever.
                Assert.True(i < 600, "no pitch");
                Engine.Step();
            }
            if (offset != null)
            {
                // Offset 0 waits 29/60 s after the release, offset 12 waits 41/60 s and offset -17
                // waits 12/60 s.
                run.Wait((29 + offset.Value) / 60f);
                run.Do("tap");
            }
        }

        public static void Swings(GameRun run, int? offset, int count)
        {
            // Each call waits for its own pitch, so count is the number of balls thrown.
            for (int i = 0; i < count; i++)
            {
                Swing(run, offset);
            }
        }

        public static GameData Data
        {
            get { return GameRun.Manager.GameData; }
        }
    }

    public class MatchTests
    {
        [Fact]
        public void PerfectHitsWinTheStageAndTheResultSavesStarsAndCoinsTriplesThemByVideoAndGoesHome()
        {
            // By default this is stage 1, difficulty 1, with bat 1 at level 1.
            using (GameRun run = Batter.Play())
            {
                string screen = run.Screen();
                Assert.Contains("EnemyHpGauge slider=100/100", screen);
                Assert.Contains("BatHpGauge slider=100/100", screen);
                Assert.Contains("pitcher1(Clone) anim=Pitching", screen);
                Assert.True(run.TimeOf("sound: music Funk It") > 0);
                // A started match is marked Playing in the save, which is what the map checks to
                // resume an interrupted run.
                Assert.Equal((int)LastPlayMode.Playing, Batter.Data.lastPlayMode);

                // Perfect hits of 12 (STR 10 x CRI_POWER 1.2); the sixth, on a full SP gauge, is a
                // special of 24; the eighth leaves 4 HP to take.
                Batter.Swings(run, 0, 8);
                run.Wait(0.3f);
                Assert.Contains("Combo image=none", run.Screen());
                run.Wait(3);
                Assert.Equal(new[] { "p", "p", "p", "p", "p", "s", "p", "p" }, Batter.Data.playingJudgeList);
                // 100 − 5×12 − 24 = 16 after six balls and 4 after the seventh; the eighth takes
                // them.
                Assert.Equal(0, Batter.Data.playingEnemyHp);
                Assert.True(run.TimeOf("sound: " + SoundData.SE_GAME_WIN.sName) > 0);
                screen = run.Screen();
                Assert.Contains("Win image=none", screen);
                Assert.DoesNotContain("ufo1(Clone)", screen);
                Assert.Contains("ResultMissionNormal", screen);

                run.Wait(1.7f);
                GameData data = Batter.Data;
                // A win on stage 1 stars all four missions, marks the stage cleared and pays 40
                // coins, and lastPlayMode returns to 0 once the result is saved.
                Assert.Equal(new[] { 1, 1, 1, 1 }, data.starList[0][0]);
                Assert.Equal(4, data.starAllNum);
                Assert.Equal(1, data.stageList[0]);
                Assert.Equal(40, data.coin);
                Assert.Equal(0, data.lastPlayMode);

                // The timing board marks the sixth ball S, and the tens digit of the coin counter
                // is 4 for 40.
                run.Do("click ButtonNext", "wait 3");
                screen = run.Screen();
                Assert.Contains("timing6 image=S", screen);
                Assert.Contains("timing20 image=X2", screen);
                Assert.Contains("CoinNum10 image=Num4", screen);

                // The video triples 40 coins to 120, shown as digits 1 and 2, and removes its
                // bubble.
                run.Do("click FukidashiAd", "wait 1");
                Assert.Equal(120, Batter.Data.coin);
                screen = run.Screen();
                Assert.Contains("CoinNum100 image=Num1", screen);
                Assert.Contains("CoinNum10 image=Num2", screen);
                Assert.DoesNotContain("FukidashiAd", screen);

                run.Do("click ButtonHome", "wait 1");
                Assert.Equal("MapScene", Engine.ActiveScene);
                // After a restart the coins and stars are still there, so the result reached the
                // save.
                run.Restart();
                Assert.Equal(120, Batter.Data.coin);
                Assert.Equal(4, Batter.Data.starAllNum);
                run.NoErrors();
            }
        }

        [Fact]
        public void BallsRunningOutLoseTheStage()
        {
            // Bat 2 at level 10 (HP 420) outlasts 20 missed balls of 15.
            using (GameRun run = Batter.Play(bat: 2, level: 10))
            {
                // Twenty misses of 15 take 300 of the 420 HP, so the bat survives and the balls
                // run out.
                Batter.Swings(run, null, 20);
                run.Wait(1.2f);
                Assert.Equal(Enumerable.Repeat("b", 20), Batter.Data.playingJudgeList);
                // 420 − 300 = 120.
                Assert.Contains("BatHpGauge slider=120/420", run.Screen());
                run.Wait(3);
                string screen = run.Screen();
                // A loss shows neither the win banner nor the missions and pays no coins or stars.
                Assert.DoesNotContain("Win image", screen);
                Assert.DoesNotContain("ResultMissionNormal", screen);
                Assert.Contains("timing20 image=X1", screen);
                Assert.True(run.TimeOf("sound: " + SoundData.SE_GAME_LOSE.sName) > 0);
                Assert.Equal(0, Batter.Data.coin);
                Assert.Equal(0, Batter.Data.starAllNum);
                Assert.Equal(0, Batter.Data.stageList[0]);
                Assert.Equal(0, Batter.Data.lastPlayMode);
                run.NoErrors();
            }
        }

        [Fact]
        public void TheNoAdsPurchaseTriplesTheCoinsWithoutAVideo()
        {
            using (GameRun run = Batter.Play(prepare: m => m.SetShopDataPurchased(ShopData.ID_CoinX3NoAd)))
            {
                Batter.Swings(run, 0, 8);
                run.Do("wait 5", "click ButtonNext", "wait 2.5");
                // With the purchase, the bubble shows the no-ad tripling, and the 40 coins become
                // 120 without a video; TimeOf gives -1 for a line never logged, so no ad-coin
                // event was sent.
                Assert.Contains("FukidashiNoAdx3Coin", run.Screen());
                run.Wait(2);
                Assert.Equal(120, Batter.Data.coin);
                Assert.DoesNotContain("FukidashiAd", run.Screen());
                Assert.Equal(-1, run.TimeOf("tapdb: onEvent(AdCoin"));
                run.NoErrors();
            }
        }

        [Fact]
        public void EveryThirdReturnFromTheResultCountsToTheInterstitial()
        {
            // Stage 10, Ex: ATK 90 breaks bat 1 (HP 100) on the second miss.
            using (GameRun run = Batter.Play(stage: 10, difficulty: 4))
            {
                // On Android the ad bridge logs each interstitial it is asked for.
                Engine.Platform = RuntimePlatform.Android;
                // The counter is static and outlives runs, so it is checked relative to its start
                // value and modulo InstCounter.
                int start = ResultScoreController.count;
                for (int i = 1; i <= 3; i++)
                {
                    Batter.Swings(run, null, 2);
                    // Each round loses, goes home from the result and adds one to the counter.
                    run.Do("wait 6", "click ButtonHome", "wait 1");
                    Assert.Equal("MapScene", Engine.ActiveScene);
                    Assert.Equal((start + i) % GameAdManager.InstCounter, ResultScoreController.count);
                    // The next round goes from the map back into the game the same way Play does.
                    GameRun.Manager.LoadSceneGame();
                    run.Do("wait 0.1", "click ButtonRight", "wait 1.6");
                }
                // Three returns give exactly one interstitial request.
                Assert.Single(run.Log, l => l.EndsWith("UnityBridge.showInterstitialAdWithTimeInterval()"));
                run.NoErrors();
            }
        }

        [Fact]
        public void PauseStopsTheMatchUntilPlayAndHomeGivesTheRunUp()
        {
            using (GameRun run = Batter.Play())
            {
                // No pitch is thrown during five paused seconds.
                run.Do("click ButtonPause", "wait 5");
                Assert.Equal(-1, run.TimeOf("sound: BLASTER"));
                Assert.Contains("WindowPause", run.Screen());
                // Switching music off in the pause window stores bgm 0.
                run.Do("click ToggleBgm/ToggleOn", "wait 0.1");
                Assert.Equal(0, Batter.Data.bgm);

                run.Do("click ButtonPlay", "wait 0.6");
                // Play restores the time scale to 1, and the next pitch is hit perfectly.
                Assert.Equal(1f, Time.timeScale);
                Batter.Swing(run, 0);
                run.Wait(1);
                Assert.Equal(new[] { "p" }, Batter.Data.playingJudgeList);

                // Home from the pause gives up the run and clears lastPlayMode, so no restart
                // notice follows.
                run.Do("click ButtonPause", "wait 1", "click ButtonHome", "wait 0.5");
                Assert.Equal("MapScene", Engine.ActiveScene);
                Assert.Equal(0, Batter.Data.lastPlayMode);
                run.NoErrors();
            }
        }

        [Fact]
        public void TheFirstGameShowsItsHintsAndMarksTheTutorialDone()
        {
            // A fresh GameRun with FirstPlay unset, so the first launch goes straight into the
            // tutorial game.
            using (GameRun run = new GameRun())
            {
                run.Wait(13);
                Assert.Equal("GameScene", Engine.ActiveScene);
                Assert.Contains("Txt image=jp", run.Screen());
                run.Do("click ButtonLeft", "wait 2");
                // ButtonLeft picks the left-handed batter, stored as lastPos 1 and shown with the
                // Icon1_2 bat icon.
                Assert.Equal(1, Batter.Data.lastPos);
                Assert.Contains("IconBat image=Icon1_2", run.Screen());
                Assert.Contains("Tutorial1", run.Screen());
                // No pitch is thrown while the first hint is up; a tap closes it.
                run.Do("wait 3");
                Assert.Equal(-1, run.TimeOf("sound: BLASTER"));

                run.Do("tap", "wait 0.3");
                Assert.DoesNotContain("Tutorial1", run.Screen());
                Batter.Swings(run, 0, 1);
                run.Wait(2.5f);
                Assert.Contains("Tutorial2Ball", run.Screen());
                run.Do("click ButtonPause", "wait 1");
                Assert.Contains("WindowPause", run.Screen());
                // The tutorial's pause window has no Home button.
                Assert.DoesNotContain("ButtonHome", run.Screen());
                run.Do("click ButtonPlay", "wait 1", "tap");

                // One, four and three perfect hits make eight in all, the same count as the stage
                // 1 win.
                Batter.Swings(run, 0, 4);
                run.Wait(2.5f);
                Assert.Contains("Tutorial3", run.Screen());
                run.Do("tap");
                Batter.Swings(run, 0, 3);
                run.Wait(5);
                run.Do("click ButtonNext", "wait 3", "click ButtonHome", "wait 1");
                Assert.Equal("MapScene", Engine.ActiveScene);
                // The finished tutorial sets FirstPlay to 1 and NumShowTutorial to 3.
                Assert.Equal(1, GameRun.Manager.FirstPlay);
                Assert.Equal(3, GameRun.Manager.NumShowTutorial);
                run.NoErrors();
            }
        }

        [Fact]
        public void AnInterruptedRunResumesFromTheMapsRestartNotice()
        {
            using (GameRun run = Batter.Play())
            {
                // A perfect of 12 and a miss of 15 leave the enemy at 88 and the bat at 85.
                Batter.Swing(run, 0);
                Batter.Swing(run, null);
                run.Wait(2);
                // Restarting mid-match leaves the save marked Playing.
                run.Restart();
                Assert.Equal((int)LastPlayMode.Playing, Batter.Data.lastPlayMode);
                run.Wait(5);
                // Yes on the map's restart notice reloads the match with its HP, skipping the bat
                // choice.
                run.Do("click WindowRestart/ButtonYes", "wait 1.1");
                Assert.Equal("GameScene", Engine.ActiveScene);
                run.Wait(1.6f);
                string screen = run.Screen();
                Assert.DoesNotContain("BatSelect", screen);
                Assert.Contains("EnemyHpGauge slider=88/100", screen);
                Assert.Contains("BatHpGauge slider=85/100", screen);
                // Two of the stage's 20 balls are used, so 18 remain and the ones digit is 8.
                Assert.Contains("Num1 sprite=Num8", screen);

                Batter.Swing(run, 0);
                run.Wait(1);
                // The restored judge list continues, and one more perfect takes 88 down to 76.
                Assert.Equal(new[] { "p", "b", "p" }, Batter.Data.playingJudgeList);
                Assert.Equal(76, Batter.Data.playingEnemyHp);
                run.NoErrors();
            }
        }

        [Fact]
        public void TheTapsTimingGivesTheJudgeAndTheBatsStatsTheDamage()
        {
            // Bat 1 at level 4: STR 16, CRI_POWER 1.5, CRI_LENGTH 2; stage 2, difficulty 2: HP 300, ATK 30.
            using (GameRun run = Batter.Play(stage: 2, difficulty: 2, level: 4))
            {
                // Following the asserts: 2 gives perfect, -3 good, 12 and 16 o, -17 and 22 t.
                int[] offsets = { 2, -3, 12, 16, -17, 22 };
                foreach (int offset in offsets)
                {
                    Batter.Swing(run, offset);
                }
                Batter.Swing(run, null);
                run.Wait(2);
                Assert.Equal(new[] { "p", "g", "o", "o", "t", "t", "b" }, Batter.Data.playingJudgeList);
                // A perfect does 16 × 1.5 = 24, a good the full STR of 16, each o half of that
                // (8), and a t nothing.
                Assert.Equal(300 - 24 - 16 - 8 - 8, Batter.Data.playingEnemyHp);
                // Three of the seven balls cost the bat 30 each, taken from its 166.
                Assert.Equal(166 - 3 * 30, Batter.Data.playingNormalBatHp);
                // The combo runs p, g, o, o up to 4 and then breaks.
                Assert.Equal(4, Batter.Data.playingMaxCombo);
                Assert.Equal(0, Batter.Data.playingComboNum);
                Assert.Equal(0.8f, Batter.Data.playingSp, 3);
                run.NoErrors();
            }
        }

        [Fact]
        public void ABrokenBatLosesAndKeepsTheMissionsItCleared()
        {
            // Stage 1, difficulty 1: ATK 15 breaks bat 1 (HP 100) on the seventh miss; three perfect
            // hits clear missions 2 (combo 3) and 3 (two perfects) but not the win.
            using (GameRun run = Batter.Play())
            {
                // Seven misses of 15 make 105 ≥ 100; six would leave 10.
                Batter.Swings(run, 0, 3);
                Batter.Swings(run, null, 7);
                run.Wait(4);
                // The loss keeps the stars of missions 2 and 3, pays 14 coins and leaves the stage
                // uncleared.
                Assert.Equal(new[] { 0, 1, 1, 0 }, Batter.Data.starList[0][0]);
                Assert.Equal(2, Batter.Data.starAllNum);
                Assert.Equal(0, Batter.Data.stageList[0]);
                Assert.Equal(14, Batter.Data.coin);
                Assert.Contains("ResultMissionNormal", run.Screen());
                run.NoErrors();
            }
        }
    }
}
