/*
 * Checks the title scene's launch flow and the save store. A fresh run plays the opening, then the
 * run strip and loading loop, and reaches GameScene after about twelve seconds; a returning player
 * skips the opening and reaches MapScene between 3.9 and 4.4 seconds. The save tests restart the
 * run to reload from disk, damage the save file so the backup is used, and exercise XPlayerPrefs
 * writes caused by a pause, a delete and a failed write.
 */
using System.IO;
using com.norriria.gameworks;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TitleTests
    {
        [Fact]
        public void FirstLaunchPlaysTheOpeningThenTheStripAndLoadsTheFirstGame()
        {
            using (GameRun run = new GameRun())
            {
                run.Wait(0.5f);
                Assert.Contains("OpAnimation anim=opening", run.Screen());

                // Waits are cumulative: 0.5 plus 6 puts this check at 6.5 seconds, and the next
                // wait brings the run to 13.5.
                run.Wait(6f);
                string screen = run.Screen();
                Assert.Contains("runAnimation", screen);
                Assert.Contains("Loading anim=loop", screen);
                Assert.Equal("TitleScene", Engine.ActiveScene);
                // Assert.Single fails on zero or on duplicates, so the aspect component must be on
                // the main camera exactly once.
                Assert.Single(Camera.main.GetComponents<CameraAspectComponents>());

                run.Wait(7f);
                Assert.Equal("GameScene", Engine.ActiveScene);
                float opening = run.TimeOf("sound: ufo_appear");
                // The opening's ufo sound must play no earlier than 0.1 seconds and no later than
                // the explosion sound.
                Assert.InRange(opening, 0.1f, run.TimeOf("sound: EXPLOSION_Long_Bright_with_Smooth_Tail_stereo"));
                // At 13.5 seconds into the run, the change to GameScene must have come after 12
                // seconds.
                Assert.True(run.TimeOf("scene: GameScene") > 12f);
                run.NoErrors();
            }
        }

        [Fact]
        public void ReturningLaunchLoadsTheMapAfterTheLoadingAndSkipsTheOpening()
        {
            using (GameRun run = new GameRun())
            {
                GameRun.Manager.FirstPlay = 1;
                run.Restart();

                run.Wait(3.9f);
                Assert.Equal("TitleScene", Engine.ActiveScene);
                Assert.Contains("Loading anim=loop", run.Screen());
                run.Wait(0.5f);
                Assert.Equal("MapScene", Engine.ActiveScene);
                // TimeOf gives -1 for something never logged, so this asserts the opening sound
                // never played.
                Assert.Equal(-1, run.TimeOf("ufo_appear"));
                run.NoErrors();
            }
        }

        [Fact]
        public void TheSaveSurvivesARestartAndADamagedFileFallsBackToTheBackup()
        {
            using (GameRun run = new GameRun())
            {
                GameRun.Manager.SetGameDataCoinNum(true, 120);
                run.Restart();
                Assert.Equal(120, GameRun.Manager.GameData.coin);

                string file = Path.Combine(run.Data, "xplayerprefs.sav");
                byte[] bytes = File.ReadAllBytes(file);
                // Flipping bit 0x20 of the second-to-last byte damages the main save without
                // changing its length; the restart must then recover the 120 coins from the
                // backup.
                bytes[bytes.Length - 2] ^= 0x20;
                File.WriteAllBytes(file, bytes);
                run.Restart();
                Assert.Equal(120, GameRun.Manager.GameData.coin);
            }
        }

        [Fact]
        public void TheStoreIsWrittenOnPauseAfterADeleteAndAgainAfterAFailedWrite()
        {
            using (GameRun run = new GameRun())
            {
                string file = Path.Combine(run.Data, "xplayerprefs.sav");
                XPlayerPrefsSaveModel model = new XPlayerPrefsSaveModel();
                model.LoadFromData(run.Data, "xplayerprefs.sav");
                Assert.True(model.IsLoaded);

                // Sent to the background, the focus lost before the pause.
                XPlayerPrefs.SetInt("probe", 7);
                Engine.BroadcastApplication("OnApplicationFocus", false);
                Engine.BroadcastApplication("OnApplicationPause", true);
                run.Restart();
                // The restart reloads from disk, so reading back 7 proves the pause itself wrote
                // the store.
                Assert.Equal(7, XPlayerPrefs.GetInt("probe", 0));

                // Saving once before the delete leaves the second save with a change to write; the
                // key missing after the restart shows that deletes reach the file.
                XPlayerPrefs.Save();
                XPlayerPrefs.DeleteKey("probe");
                XPlayerPrefs.Save();
                run.Restart();
                Assert.False(XPlayerPrefs.HasKey("probe"));

                // A write that fails is done again by the next save of the same data.
                XPlayerPrefs.SetInt("probe", 9);
                File.Delete(file);
                // A directory at the file's path makes the write fail; once it is removed, the
                // next Save must write again even though the data has not changed since.
                Directory.CreateDirectory(file);
                XPlayerPrefs.Save();
                Directory.Delete(file);
                XPlayerPrefs.Save();
                Assert.True(File.Exists(file));
            }
        }
    }
}
