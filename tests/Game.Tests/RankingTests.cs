/*
 * Checks the challenge-stage ranking against a local ranking server: entering a name, showing rank
 * and score, renaming, two players in one list, and a failed fetch. FreeAddress finds an unused
 * port, and RankingServer.Server listens there with a temporary JSON store. OpenChallenge opens
 * the map on the challenge stage and points the game's ranking host at that address through
 * HTTPManager.Hosts. AskRanking then opens the ranking and submits a name.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using BestHTTP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class RankingTests
    {
        // The host of the game's setting ranking_server.json.
        private const string GameHost = "127.0.0.1";

        // An address on a free port of this machine, for the tests' own ranking server.
        private static string FreeAddress()
        {
            // Port 0 lets the system choose a free port, and the listener is stopped again so the
            // server can bind to it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        // A returning player on the challenge stage with a high score on difficulty 1, whose
        // ranking host is pointed at the server's address.
        private static GameRun OpenChallenge(int highScore, string server)
        {
            GameRun run = MapTests.OpenMap(d =>
            {
                d.lastStage = 11;
                d.stageList[10] = 0;
                d.highScoreList[0] = highScore;
            });
            // Set once the map is open, so ranking requests to the game host go to server.
            HTTPManager.Hosts[GameHost] = server;
            return run;
        }

        private static string Text(string path)
        {
            return Engine.FindActive(path).GetComponent<Text>().text;
        }

        private static void AskRanking(GameRun run, string name)
        {
            // With no name saved, the name window opens first; OK submits the name, and 2 s cover
            // the request.
            run.Do("click ButtonRanking", "wait 1");
            Assert.True(MapTests.Active("WindowRankingSetName"));
            run.Do("type NameInput " + name, "click WindowRankingSetName/ButtonOk", "wait 2");
        }

        [Fact]
        public void TheFirstRankingAsksANameThenShowsTheRankAndScoreAndARenameKeepsTheRecord()
        {
            // Each test gets its own store file, deleted after the server is disposed.
            string store = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".json");
            string url = FreeAddress();
            using (new RankingServer.Server(url, store))
            using (GameRun run = OpenChallenge(12345, url))
            {
                AskRanking(run, "Taro");
                Assert.True(MapTests.Active("WindowRanking"));
                Assert.Equal("Taro", Text("YourRank/NameValue"));
                Assert.Equal("Taro", Text("Rank1Unit/NickName"));
                Assert.Contains("RankNum10000 image=Num1", run.Screen());
                // ScoreNum10000 shows 1, the ten-thousands digit of 12345.
                Assert.Contains("ScoreNum10000 image=Num1", run.Screen());
                // The server gives the player an id, which is kept in NCMBid1.
                string id = GameRun.Manager.GameData.NCMBid1;
                Assert.NotEqual("", id);

                // The rename updates the saved name and keeps the id, and the store no longer
                // holds the old name, so the record is changed in place.
                run.Do("click YourRank/ButtonRename", "wait 1", "type NameInput Jiro", "click WindowRankingSetName/ButtonOk", "wait 2");
                Assert.Equal("Jiro", Text("YourRank/NameValue"));
                Assert.Equal("Jiro", GameRun.Manager.GameData.nickName);
                Assert.Equal(id, GameRun.Manager.GameData.NCMBid1);
                Assert.DoesNotContain("Taro", File.ReadAllText(store));
                run.NoErrors();
            }
            File.Delete(store);
        }

        [Fact]
        public void ASecondPlayersScoreShowsInTheFirstPlayersList()
        {
            string store = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".json");
            string url = FreeAddress();
            using (new RankingServer.Server(url, store))
            {
                // The first run stays open while a second run on the same server submits 20000.
                GameRun first = OpenChallenge(12345, url);
                AskRanking(first, "Taro");
                first.Do("click WindowRanking/ButtonClose", "wait 1");
                using (GameRun second = OpenChallenge(20000, url))
                {
                    AskRanking(second, "Hanako");
                    Assert.Contains("RankNum10000 image=Num1", second.Screen());
                }
                using (first)
                {
                    // The first run is restarted, and its host redirect is set again before it
                    // asks for the ranking.
                    first.Restart();
                    first.Wait(5);
                    HTTPManager.Hosts[GameHost] = url;
                    first.Do("click ButtonRanking", "wait 2");
                    // 20000 ranks above 12345, so the second player is first and the first player
                    // second.
                    Assert.Equal("Hanako", Text("Rank1Unit/NickName"));
                    Assert.Equal("Taro", Text("Rank2Unit/NickName"));
                    Assert.Contains("RankNum10000 image=Num2", first.Screen());
                    first.NoErrors();
                }
            }
            File.Delete(store);
        }

        [Fact]
        public void AFailedFetchOpensTheErrorWindow()
        {
            // Nothing serves the address.
            using (GameRun run = OpenChallenge(12345, FreeAddress()))
            {
                // With no server at the address the request fails, so the error window opens
                // instead of the ranking and no id is stored.
                AskRanking(run, "Taro");
                Assert.True(MapTests.Active("WindowError"));
                Assert.False(MapTests.Active("WindowRanking"));
                Assert.Equal("", GameRun.Manager.GameData.NCMBid1);
                run.NoErrors();
            }
        }
    }
}
