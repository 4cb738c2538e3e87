using com.norriria.gameworks;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ShopTests
    {
        [Fact]
        public void APurchaseIsRefusedReportedAndGrantsNothing()
        {
            using (GameRun run = new GameRun())
            {
                run.Wait(0.5f);
                string bought = null;
                string failed = null;
                GameIAPManager.BuyItem(ShopData.ID_CoinX3NoAd, id => bought = id, msg => failed = msg);
                run.Wait(0.1f);

                Assert.Null(bought);
                Assert.Contains(ShopData.ID_CoinX3NoAd, failed);
                Assert.Contains(run.Log, l => l.Contains("warning: [FakeStoreDialog] not paid"));
                Assert.Equal(0, GameRun.Manager.ShopData.CoinX3NoAd);
                Assert.Equal("", PlayerPrefs.GetString("noad"));
                run.NoErrors();
            }
        }

        [Fact]
        public void APaidAnswerGrantsTheFlagAndTheKeyAcrossARestart()
        {
            using (GameRun run = new GameRun())
            {
                run.Wait(0.5f);
                string bought = null;
                FakeStoreDialog.AnswerPaid = true;
                try
                {
                    GameIAPManager.BuyItem(ShopData.ID_LegendBat, id => bought = id, null);
                }
                finally
                {
                    FakeStoreDialog.AnswerPaid = false;
                }
                Assert.Equal(ShopData.ID_LegendBat, bought);

                run.Restart();
                Assert.Equal(1, GameRun.Manager.ShopData.LegendBat);
                Assert.Equal(0, GameRun.Manager.ShopData.ThunderBat);
                Assert.Equal("true", PlayerPrefs.GetString("legendbat"));
                Assert.Equal("", PlayerPrefs.GetString("thunderbat"));
                run.NoErrors();
            }
        }

        [Fact]
        public void RestoreReturnsTheStoresEmptyList()
        {
            using (GameRun run = new GameRun())
            {
                run.Wait(0.5f);
                string[] restored = null;
                GameIAPManager.RestorePurchase(list => restored = list);
                Assert.Empty(restored);
            }
        }
    }
}
