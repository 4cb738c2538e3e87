/*
 * Drives the armory screen through GameRun command scripts and checks what it shows and what it
 * charges. Each test seeds save data through OpenMap from MapTests and opens the armory by
 * clicking ButtonWeapon and waiting. It then reads the active objects, their Image sprites and
 * Slider gauges, and GameRun.Manager.GameData, and ends with NoErrors.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.MapTests;

namespace Game.Tests
{
    public class ArmoryTests
    {
        /// <summary>
        /// Price digits are one sprite per decimal place, so Num7 under CoinNum10 and Num5 under
        /// CoinNum1 read as 75.
        /// </summary>
        private static string Sprite(string path)
        {
            return Engine.FindActive(path).GetComponent<Image>().sprite.name;
        }

        private static Slider Gauge(string path)
        {
            return Engine.FindActive(path).GetComponent<Slider>();
        }

        [Fact]
        public void TheArmoryShowsTheEquippedBatWithGaugesScaledToItsLevelTenStats()
        {
            using (GameRun run = OpenMap(d => d.coin = 100))
            {
                run.Do("click ButtonWeapon", "wait 1");
                for (int i = 1; i <= 12; i++)
                {
                    Assert.True(Active("WeaponScroll/Content/Bat" + i));
                }
                Assert.True(Active("Bat1/selectedArrow"));
                Assert.True(Active("WeaponName/WeaponName1"));
                Assert.True(Active("LvGauge1") && !Active("LvGauge2"));
                Assert.Equal((100f, 300f), (Gauge("HpGauge1").value, Gauge("HpGauge1").maxValue));
                Assert.Equal((10f, 30f), (Gauge("AtkGauge1").value, Gauge("AtkGauge1").maxValue));
                Assert.Equal(2.1f, Gauge("CriGauge1").maxValue);
                Assert.Equal(4f, Gauge("PrtGauge1").maxValue);
                Assert.Equal("Num7 Num5", Sprite("ButtonLevelUp/CoinNum10") + " " + Sprite("ButtonLevelUp/CoinNum1"));
                Assert.False(Active("ButtonBuy") || Active("ButtonEvolution") || Active("WeaponDetail/ButtonShop"));
                run.NoErrors();
            }
        }

        [Fact]
        public void SelectingEquipsOwnedBatsAndShowsThePriceOfOthers()
        {
            // batList is indexed from zero, so batList[2] = 4 gives Bat3 at level 4. That is why
            // LvGauge4 and ButtonLevelUp show once Bat3 is selected.
            using (GameRun run = OpenMap(d => { d.coin = 500; d.batList[2] = 4; }))
            {
                run.Do("click ButtonWeapon", "wait 1", "click Bat3", "wait 1");
                Assert.Equal(3, GameRun.Manager.GameData.lastBat);
                Assert.True(Active("LvGauge4") && Active("ButtonLevelUp"));

                // An unowned bat is shown but not equipped, so lastBat stays 3. Bat2's hundreds
                // digit Num3 is the 300 that the purchase test charges.
                run.Do("click Bat2", "wait 1");
                Assert.Equal(3, GameRun.Manager.GameData.lastBat);
                Assert.Equal("Num3", Sprite("ButtonBuy/CoinNum100"));

                // The scroll stops at each bat's own place.
                run.Do("click Bat11", "wait 1");
                // The last argument makes xUnit round both values to four decimals before
                // comparing them.
                Assert.Equal(0.9095, Engine.FindActive("WeaponScroll").GetComponent<ScrollRect>().horizontalNormalizedPosition, 4);

                // Bat4 costs 1500 (Num1 thousands, Num5 hundreds), which is above the 500 coins.
                // So only the disabled button shows, and clicking it neither charges coins nor
                // unlocks the bat.
                run.Do("click Bat4", "wait 1");
                Assert.False(Active("ButtonBuy"));
                Assert.Equal("Num1 Num5", Sprite("ButtonBuyDisable/CoinNum1000") + " " + Sprite("ButtonBuyDisable/CoinNum100"));
                run.Do("click ButtonBuyDisable", "wait 1");
                Assert.Equal(500, GameRun.Manager.GameData.coin);
                Assert.Equal(0, GameRun.Manager.GameData.batList[3]);

                // lastBat must still be 3 after a restart, so the equipped bat persists.
                run.Restart();
                run.Wait(5);
                Assert.Equal(3, GameRun.Manager.GameData.lastBat);
                run.NoErrors();
            }
        }

        [Fact]
        public void BuyLevelUpAndEvolveChargeTheShownPrices()
        {
            using (GameRun run = OpenMap(d => { d.coin = 6500; d.batList[0] = 10; d.batEvolutionList[0] = 1; }))
            {
                // Costs traced from 6500 coins: buying Bat2 takes 300 (6200, owned at level 1) and
                // levelling it takes 100 (6100, level 2). Evolving Bat1, whose price has the
                // thousands digit Num6, takes 6000, leaving 100 coins and raising
                // batEvolutionList[0] from 1 to 2.
                run.Do("click ButtonWeapon", "wait 1", "click Bat2", "wait 1", "click ButtonBuy", "wait 0.5");
                Assert.Contains("lockOpenAnimation anim=lockOpen", run.Screen());
                Assert.Equal((6200, 1), (GameRun.Manager.GameData.coin, GameRun.Manager.GameData.batList[1]));

                run.Do("wait 1", "click ButtonLevelUp", "wait 0.3");
                Assert.Contains("levelUpAnimation anim=levelup", run.Screen());
                Assert.Equal((6100, 2), (GameRun.Manager.GameData.coin, GameRun.Manager.GameData.batList[1]));
                Assert.True(Active("LvGauge2"));

                run.Do("wait 1", "click Bat1", "wait 1");
                Assert.Equal("Num6", Sprite("ButtonEvolution/CoinNum1000"));
                run.Do("click ButtonEvolution", "wait 1.5");
                Assert.Equal((100, 2), (GameRun.Manager.GameData.coin, GameRun.Manager.GameData.batEvolutionList[0]));
                Assert.True(Active("LvGaugeRainbow") && Active("PowerMax"));
                Assert.Equal(450f, Gauge("HpGauge1").value);
                run.NoErrors();
            }
        }

        [Fact]
        public void TheShopBatsOfferTheShopInsteadOfBuy()
        {
            using (GameRun run = OpenMap(d => d.coin = 50000))
            {
                run.Do("click ButtonWeapon", "wait 1");
                // The shop bats are clicked by their enum number, since slot names are Bat plus
                // the number. For them the detail panel offers ButtonShop and no buy button.
                foreach (WeaponNum.WEAPON_NUMBER bat in new[] { WeaponNum.WEAPON_NUMBER.ANNAORTHER, WeaponNum.WEAPON_NUMBER.OPTIONBAT })
                {
                    run.Do("click Bat" + (int)bat, "wait 1");
                    Assert.True(Active("WeaponDetail/ButtonShop"));
                    Assert.False(Active("ButtonBuy") || Active("ButtonBuyDisable"));
                }
                run.Do("click WeaponDetail/ButtonShop", "wait 1");
                Assert.True(Active("Shop/legendbat") && Active("Shop/thunderbat"));
                run.NoErrors();
            }
        }
    }
}
