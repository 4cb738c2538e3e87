/*
 * Exercises the map's shop through the UI: a refused purchase must show the error window and grant
 * nothing, and a paid bat purchase must unlock the bat and survive a restart. Both tests start
 * from MapTests.OpenMap and drive clicks and waits through run.Do. The paid case sets the static
 * FakeStoreDialog.AnswerPaid and clears it in a finally block, so a failing click cannot leave
 * later tests paying.
 */
using com.norriria.gameworks;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ShopTests
    {
        [Fact]
        public void TheMapsShopRefusesAPurchaseReportsItAndGrantsNothing()
        {
            using (GameRun run = MapTests.OpenMap())
            {
                run.Do("click Fotter/ButtonShop", "wait 0.5");
                Assert.True(MapTests.Active("Shop/noad"));
                // Half a second after the button the shop must be open, and one second after the
                // item click the error window must have replaced it.
                run.Do("click Shop/noad", "wait 1");
                Assert.False(MapTests.Active("Shop"));
                Assert.True(MapTests.Active("WindowError"));
                // The refusal is logged with the product id, while the shop count stays 0 and the
                // saved noad flag stays unset.
                Assert.Contains(run.Log, l => l.Contains("not paid, purchase refused: " + ShopData.ID_CoinX3NoAd));
                Assert.Equal(0, GameRun.Manager.ShopData.CoinX3NoAd);
                Assert.Equal("", PlayerPrefs.GetString("noad"));

                // After the error is closed, the Settings button must still open its window, so
                // the failed purchase left the map usable.
                run.Do("click WindowError/ButtonOk", "wait 1", "click Fotter/ButtonSetting", "wait 1");
                Assert.True(MapTests.Active("WindowSetting"));
                run.NoErrors();
            }
        }

        [Fact]
        public void APaidShopBatJoinsTheArmoryThanksAndStaysBoughtAcrossARestart()
        {
            using (GameRun run = MapTests.OpenMap())
            {
                run.Do("click Fotter/ButtonWeapon", "wait 1", "click Fotter/ButtonShop", "wait 0.5");
                FakeStoreDialog.AnswerPaid = true;
                try
                {
                    run.Do("click Shop/legendbat", "wait 0.5");
                }
                finally
                {
                    FakeStoreDialog.AnswerPaid = false;
                }
                Assert.True(MapTests.Active("WindowThankyouShop/LegendBat"));
                Assert.False(MapTests.Active("WindowThankyouShop/ThunderBat"));
                // The legend bat sits at index 10 of batList while lastBat records 11, so the
                // selected bat is stored one-based against the zero-based list.
                Assert.Equal(1, GameRun.Manager.GameData.batList[10]);
                Assert.Equal(11, GameRun.Manager.GameData.lastBat);
                Assert.Contains("lockOpenAnimation anim=lockOpen", run.Screen());

                run.Do("click WindowThankyouShop/ButtonClose", "wait 1");
                // The restart reloads everything from storage, and the five-second wait lets the
                // run return to the map before the checks.
                run.Restart();
                run.Wait(5);
                Assert.Equal(1, GameRun.Manager.ShopData.LegendBat);
                Assert.Equal(0, GameRun.Manager.ShopData.ThunderBat);
                // Ownership persists both in ShopData and as the saved flag; the unbought
                // thunderbat stays at 0 and unset, so a purchase marks only its own item.
                Assert.Equal("true", PlayerPrefs.GetString("legendbat"));
                Assert.Equal("", PlayerPrefs.GetString("thunderbat"));
                run.Do("click Fotter/ButtonShop", "wait 0.5");
                // A bought item is no longer offered in the shop, while the unbought one still is.
                Assert.False(MapTests.Active("Shop/legendbat"));
                Assert.True(MapTests.Active("Shop/thunderbat"));
                run.NoErrors();
            }
        }
    }
}
