/*
 * Drives the game's platform-facing pieces inside a simulated run and checks what each one hands
 * to the outside: the launch tracker calls, the ad bridge's pause and resume of audio, the share
 * path, the web panel fed from a local feed server, reward videos and the ad configuration read
 * from resources. Each test builds its own GameRun in a using block, so the run is disposed even
 * when an assertion throws. It then advances simulated time with Wait and asserts on Engine state,
 * the run's log, the rendered screen or the feed server's recorded requests. Most tests end with
 * NoErrors, so a logged error fails the test even when every visible outcome matched.
 */
using System;
using System.IO;
using System.Linq;
using AdFeed;
using BestHTTP;
using com.norriria.gameworks;
using com.norriria.gameworks.plugin;
using com.norriria.gameworks.webview;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    public class SdkTests
    {
        /// <summary>
        /// Resolved against the test binaries' directory so the feed folder is found wherever the
        /// tests run from; every FeedServer built on it serves the same canned responses.
        /// </summary>
        private static readonly string Feed = Path.Combine(AppContext.BaseDirectory, "AdFeed");

        [Fact]
        public void OnAndroidTheLaunchStartsTheTrackerWhichLastsAcrossScenes()
        {
            using (GameRun run = new GameRun())
            {
                // FirstPlay is set before the restart so the relaunch takes the returning-player
                // path, which TitleTests shows reaching MapScene between 3.9 and 4.4 seconds.
                GameRun.Manager.FirstPlay = 1;
                run.Restart(RuntimePlatform.Android);
                // Five simulated seconds covers that loading, so MapScene is active by the checks
                // below.
                run.Wait(5f);

                Assert.Equal("MapScene", Engine.ActiveScene);
                // The tracker calls are checked by index, so their order is fixed: start first,
                // then the user, then the server.
                Assert.Equal("onStart(local-tapdb-app, official, 1.0, True)", TapDB.Calls[0]);
                Assert.StartsWith("setUser(android", TapDB.Calls[1]);
                Assert.Equal("setServer(official)", TapDB.Calls[2]);
                // No stop call in the log shows the tracker stayed running across the change from
                // the title scene to the map.
                Assert.DoesNotContain("onStop()", TapDB.Calls);
                Assert.Contains(run.Log, l => l.Contains("JailBroken: "));
                run.NoErrors();
            }
        }

        [Fact]
        public void TheAdSdksPauseMutesTheListedSourcesAndItsLiveEventRestoresThem()
        {
            using (GameRun run = new GameRun())
            {
                // Every AudioSource on SoundManager is handed to SoundPauseComponents, so the
                // pause must reach exactly these; pitch 0 is the paused state and 1 the restored
                // one.
                AudioSource[] sources = GameObject.Find("SoundManager").GetComponents<AudioSource>();
                new GameObject("SoundPause").AddComponent<SoundPauseComponents>().CAudiosources = sources;
                GameworksGWADSDKAndroid ads = new GameObject("Ads").AddComponent<GameworksGWADSDKAndroid>();

                ads.SEND_GAME_PAUSE();
                Assert.All(sources, s => Assert.Equal(0f, s.pitch));
                ads.SEND_GAME_LIVE();
                Assert.All(sources, s => Assert.Equal(1f, s.pitch));
                run.NoErrors();
            }
        }

        [Fact]
        public void ShareWritesTheImageAndHandsItToTheShareSheet()
        {
            using (GameRun run = new GameRun())
            {
                // Both share calls are expected to write this same file, which is why it is
                // deleted between them: otherwise the second File.Exists check would pass on the
                // first call's leftover.
                string image = Path.Combine(run.Data, "datas", "screencapture.jpg");
                GameworksNativeShare.Instance.ShareScreenShot("Batting", "My score", GameConsts.GAME_INFO_URL);
                run.Wait(0.5f);

                Assert.True(File.Exists(image));
                // The expected log line holds the title, text, link and saved image path, in that
                // order.
                Assert.Contains(run.Log, l => l.EndsWith("android: com.norriria.gameworks_payment_java.Elysium.SocialShare(Batting, My score, https://www.game-portal.example/, " + image + ")"));
                File.Delete(image);
                // An empty link is passed through unchanged, shown by the empty slot between the
                // commas in the expected log line.
                GameworksNativeShare.Instance.ShareTexture("Bat", "New bat", "", new Texture2D(64, 64));
                run.Wait(0.5f);
                Assert.True(File.Exists(image));
                Assert.Contains(run.Log, l => l.Contains("SocialShare(Bat, New bat, , " + image + ")"));
                run.NoErrors();
            }
        }

        [Fact]
        public void ThePanelShowsTheFeedsGamesOpensAClickedLinkAndClosesOnItsCountdown()
        {
            using (FeedServer feed = new FeedServer(Feed))
            using (GameRun run = new GameRun())
            {
                // Requests for the panel's feed host are redirected to the local FeedServer, so
                // the panel reads the canned feed.
                HTTPManager.Hosts["www.gamehub.example"] = feed.Address;
                bool closed = false;
                run.Wait(1f);
                SimpleWebview.ShowWebviewInformation("com.example.game", "official", RuntimePlatform.Android, () => closed = true);
                run.Wait(0.5f);

                // The request query is asserted exactly, so adding, dropping or reordering a
                // parameter fails here; unlike the direct fetch in the next test, this request
                // carries v=2.
                Assert.Equal("/ads/?p=android&b=com.example.game&f=json&v=2&c=official", feed.Requests[0]);
                string screen = run.Screen();
                // Each feed item becomes a WebBtn named after its link and showing a texture of
                // its own size.
                Assert.Contains("[WebBtn]https://games.example/batting-2 texture=400x100", screen);
                Assert.Contains("[WebBtn]market://details?id=com.example.puzzle texture=400x200", screen);
                // The countdown starts at 5, which is why closed is still false before the
                // six-second wait below and true after it.
                Assert.Contains("CountDownText text=\"5\"", screen);

                run.Do("click [WebBtn]https://games.example/batting-2");
                Assert.Contains(run.Log, l => l.EndsWith("android: com.norriria.gameworks_payment_java.Elysium.OpenHpLink(https://games.example/batting-2)"));
                // Switching the platform mid-run shows the path is chosen at each click: on
                // Android the link goes through the OpenHpLink bridge call, otherwise it is opened
                // as a plain URL.
                Engine.Platform = RuntimePlatform.IPhonePlayer;
                run.Do("click [WebBtn]market://details?id=com.example.puzzle");
                Assert.Contains(run.Log, l => l.EndsWith("open url: market://details?id=com.example.puzzle"));
                Assert.False(closed);
                run.Wait(6f);
                Assert.True(closed);
                Assert.DoesNotContain("WebviewPanel", run.Screen());
                run.NoErrors();
            }
        }

        [Fact]
        public void TheFeedIsReadFromThisMachineAndAFailedFeedClosesThePanel()
        {
            using (FeedServer feed = new FeedServer(Feed))
            using (FeedServer empty = new FeedServer(Path.GetTempPath() + "no-feed-" + Guid.NewGuid().ToString("N")))
            using (GameRun run = new GameRun())
            {
                // The direct fetch uses a different host from the panel, so each host is
                // redirected on its own.
                HTTPManager.Hosts["www.welletec8.com"] = feed.Address;
                SimpleWebview.WebAdInfo info = null;
                WelletecAdAdc.FetchWelletecAdcInfo("com.example.game", "official", i => info = i, e => { });
                run.Wait(0.1f);
                Assert.Equal("/ads/?p=android&b=com.example.game&f=json&c=official", feed.Requests[0]);
                // The items keep the feed's order.
                Assert.Equal(new[] { "https://games.example/batting-2", "market://details?id=com.example.puzzle" }, info.Items.Select(i => i.Link));

                // A server built on a folder that does not exist makes the panel's feed request
                // fail; the Guid keeps that path unique for each run.
                HTTPManager.Hosts["www.gamehub.example"] = empty.Address;
                bool closed = false;
                SimpleWebview.ShowWebviewInformation("com.example.game", "official", RuntimePlatform.Android, () => closed = true);
                run.Wait(0.1f);
                // A failed feed must still invoke the close callback, and the panel must be gone
                // from the screen.
                Assert.True(closed);
                Assert.DoesNotContain("WebviewPanel", run.Screen());

                string failure = null;
                // The feed host now points at the empty server, so the texture request fails and
                // only the error callback runs, with the message asserted below.
                WelletecAdAdc.HTTPFetchTexture(null, "http://www.gamehub.example/images/game1.png", (o, t) => { }, e => failure = e);
                run.Wait(0.1f);
                Assert.Equal("Request Finished without success", failure);
            }
        }

        [Fact]
        public void OnAndroidARewardVideoGoesThroughTheAdBridgeAndPaysOnClose()
        {
            using (GameRun run = new GameRun())
            {
                // The platform is set before ShowVideo so the call goes through the Android ad
                // bridge, which is initialized before the video is shown.
                Engine.Platform = RuntimePlatform.Android;
                bool paid = false;
                SingletonMono<GameAdManager>.Instance.ShowVideo(() => paid = true, null);
                Assert.Contains(run.Log, l => l.EndsWith("android: com.norriria.gameworks_adsdk.gwadsdkunitybridge.UnityBridge.initialize()"));
                Assert.Contains(run.Log, l => l.EndsWith("android: com.norriria.gameworks_adsdk.gwadsdkunitybridge.UnityBridge.showVideoAd()"));
                // Payment is deferred: the callback has not run right after the call and runs
                // within the next 0.1 simulated seconds.
                Assert.False(paid);
                run.Wait(0.1f);
                Assert.True(paid);
                run.NoErrors();
            }
        }

        [Fact]
        public void TheAdConfigIsReadFromResourcesWithKeysInAnyCase()
        {
            // Built directly without a GameRun, so this test relies only on the resources that
            // LoadConfigureJson reads.
            ScriptableGWADConfig config = new ScriptableGWADConfig();
            config.LoadConfigureJson();
            // The upper-case GWAD key finds the video id; since the test holds that key case does
            // not matter, the null for the splash key means a missing entry yields null rather
            // than throwing.
            Assert.Equal("local-gwad-video", config.GetAdConfigureID("GWAD" + ScriptableGWADConfig.VIDEO_SUFFIX));
            Assert.Null(config.GetAdConfigureID("gwad" + ScriptableGWADConfig.SPLASH_SUFFIX));
        }
    }
}
