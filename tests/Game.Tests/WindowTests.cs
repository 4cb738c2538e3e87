/*
 * Drives the map's windows through clicks on a run opened by MapTests.OpenMap, whose optional
 * callback seeds GameData before the map shows. The tests cover settings that persist across a
 * restart, the mission list's order and rewards, the star total behind the last mission, the rate
 * window, the one-time congratulations, the restart notice and the Android-only quit on escape.
 * Active and OpenMap come in through the static using of MapTests, and most tests end with
 * NoErrors.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.MapTests;

namespace Game.Tests
{
    public class WindowTests
    {
        // The frames of the mission rows, top to bottom.
        private static List<string> Rows()
        {
            // Reads the sprite name of each child of the scroll content in child order, so the
            // list reflects both the display order and each row's frame; every row needs an Image,
            // or reading its sprite throws.
            Transform content = Engine.FindActive("MissionScroll/Content").transform;
            return Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).GetComponent<Image>().sprite.name).ToList();
        }

        [Fact]
        public void SettingsMuteAndSwitchTheLanguageAndAskForAReviewAndAreSaved()
        {
            using (GameRun run = OpenMap())
            {
                run.Do("click ButtonSetting", "wait 1", "click ToggleBgm/ToggleOn", "click ToggleSe/ToggleOn", "click ButtonEn", "click ButtonReview");
                Assert.True(Active("ToggleBgm/ToggleOff") && Active("ButtonEnOn"));
                Assert.Contains("windowQuit_Txt image=en", run.Screen());
                // TimeOf above zero means the review URL was opened at some point in the run.
                Assert.True(run.TimeOf("open url: " + GameConsts.GAME_REVIEW_URL) > 0);
                run.Do("click ButtonClose", "wait 1");
                Assert.False(Active("WindowSetting"));

                run.Restart();
                run.Wait(5);
                GameData data = GameRun.Manager.GameData;
                // The order is bgm, se, language, isReview: both sounds off (0), English chosen
                // (1) and the review marked as asked (1).
                Assert.Equal(new[] { 0, 0, 1, 1 }, new[] { data.bgm, data.se, data.language, data.isReview });
                // The background track's log line after the restart shows the mute was restored
                // from the save.
                Assert.Contains(run.Log, l => l.Contains("That's How We Do (muted)"));
                Assert.Contains("Mission1_missionTxt image=en", run.Screen());

                // Opened a second time, the panel still runs one handler a press.
                run.Do("click ButtonSetting", "wait 1", "click ButtonClose", "wait 1", "click ButtonSetting", "wait 1");
                // The log count is taken before the click so only lines from this one press are
                // checked; a handler registered twice would log the beep twice.
                int before = run.Log.Count;
                run.Do("click ToggleSe/ToggleOff");
                Assert.Single(run.Log.Skip(before), l => l.Contains("UI_Beep_Double_Quick_stereo"));
                run.NoErrors();
            }
        }

        [Fact]
        public void MissionsReachedByStarsAreListedFirstAndPayTheirRewards()
        {
            // Seeds a star total of 15 and marks mission index 4 as already DONE; the alert must
            // show on arrival because missions are waiting to be claimed.
            using (GameRun run = OpenMap(d => { d.starAllNum = 15; d.missionList[4] = (int)Status.DONE; }))
            {
                Assert.True(Active("MissionAlert"));
                run.Do("click ButtonMission", "wait 1");
                // Missions the stars reach and not yet claimed show FrameGet and come first, an
                // unreached one shows FrameYet, and the already-done mission is moved to the end
                // as FrameDone.
                Assert.Equal("FrameGet FrameGet FrameGet FrameGet FrameYet", string.Join(" ", Rows().Take(5)));
                Assert.Equal("FrameDone", Rows().Last());

                run.Do("click ButtonGet", "click ButtonGet", "click ButtonGet", "click ButtonGet", "wait 0.5");
                GameData data = GameRun.Manager.GameData;
                // Claiming the four missions gives 800 coins, a staminaMax of 11 and bat
                // evolutions at indices 0 to 3; missionList shows indices 0 to 4 at 2, which is
                // also the stored value of the seeded DONE, and index 5 still 0.
                Assert.Equal(800, data.coin);
                Assert.Equal(11, data.staminaMax);
                Assert.Equal(new[] { 1, 1, 1, 1, 0 }, data.batEvolutionList.Take(5));
                Assert.Equal(new[] { 2, 2, 2, 2, 2, 0 }, data.missionList.Take(6));
                Assert.False(Active("ButtonGet"));
                Assert.Equal("FrameDone FrameDone FrameDone FrameDone FrameYet", string.Join(" ", Rows().Take(5)));

                run.Do("click WindowMission/ButtonClose", "wait 1");
                Assert.False(Active("WindowMission"));
                // With nothing left to claim, closing the window also clears the alert.
                Assert.False(Active("MissionAlert"));
                run.NoErrors();
            }
        }

        [Fact]
        public void TheLastMissionIsReachedWithEveryStarThatCanBeWon()
        {
            using (GameRun run = OpenMap())
            {
                // Four missions a difficulty on the ten stages, two in the challenge.
                for (int stage = 1; stage <= 11; stage++)
                {
                    for (int difficulty = 1; difficulty <= 4; difficulty++)
                    {
                        GameRun.Manager.SetGameDataStar(stage, difficulty, stage < 11 ? new List<int> { 1, 1, 1, 1 } : new List<int> { 1, 1, 0, 0 });
                    }
                }
                // That total must be enough to move the last mission to SEE.
                Assert.Equal((int)Status.SEE, GameRun.Manager.GameData.missionList.Last());
            }
        }

        [Fact]
        public void TheRateWindowFollowsAStageOpenWhenTwoBatsAreOwned()
        {
            // Seeds two cleared stages with lastStage 2 and marks batList[1] as owned, which with
            // the first bat makes the two bats the test name asks for.
            using (GameRun run = OpenMap(d => { d.lastStage = 2; d.stageList[0] = d.stageList[1] = 1; d.batList[1] = 1; }))
            {
                run.Wait(3);
                Assert.True(Active("WindowRateGame"));
                // isReview is already 1 while the window is showing, before its review button is
                // clicked.
                Assert.Equal(1, GameRun.Manager.GameData.isReview);
                run.Do("click WindowRateGame/ButtonReview", "click WindowRateGame/ButtonClose", "wait 1");
                Assert.True(run.TimeOf("open url: " + GameConsts.GAME_REVIEW_URL) > 0);
                Assert.False(Active("WindowRateGame"));
                run.NoErrors();
            }
        }

        [Fact]
        public void TheCongratulationsShowOnceAfterTheLastStageIsFullyCleared()
        {
            // lastStage 11 with stageList[10] set to 4 marks the last stage as fully cleared.
            using (GameRun run = OpenMap(d => { d.lastStage = 11; d.stageList[10] = 4; }))
            {
                Assert.True(Active("WindowCongratulations"));
                run.Do("click WindowCongratulations/ButtonClose", "wait 1");
                Assert.False(Active("WindowCongratulations"));
                // Closing the window records AllClear, which is what keeps the window from showing
                // again after the restart below.
                Assert.Equal(1, GameRun.Manager.AllClear);

                run.Restart();
                run.Wait(6);
                Assert.False(Active("WindowCongratulations"));
                run.NoErrors();
            }
        }

        [Fact]
        public void TheRestartNoticeDropsTheUnfinishedRunOnNo()
        {
            using (GameRun run = OpenMap(d => d.lastPlayMode = 1))
            {
                Assert.True(Active("WindowRestart"));
                run.Do("click ButtonNo", "wait 1");
                // Answering No resets lastPlayMode from the seeded 1 to 0.
                Assert.Equal(0, GameRun.Manager.GameData.lastPlayMode);
                Assert.False(Active("WindowRestart"));
                run.NoErrors();
            }
        }

        [Fact]
        public void EscapeOpensTheQuitNoticeOnlyOnAndroidAndASecondEscapeQuits()
        {
            using (GameRun run = OpenMap())
            {
                // Before the platform is switched to Android, escape must not open the quit
                // notice.
                run.Do("key escape", "wait 1");
                Assert.False(Active("WindowQuit"));

                Engine.Platform = RuntimePlatform.Android;
                run.Do("key escape", "wait 1");
                Assert.True(Active("WindowQuit"));
                run.Do("click ButtonNo", "wait 1");
                Assert.False(Active("WindowQuit"));

                // With the notice open, the second escape requests the quit instead of closing the
                // notice.
                run.Do("key escape", "wait 1", "key escape");
                Assert.True(Engine.QuitRequested);
                run.NoErrors();
            }
        }
    }
}
