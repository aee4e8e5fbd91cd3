/*
 * Drives the running pet game through its shop jobs and checks money, monster stats, windows and
 * saved player data after each step. Each test enters the game through the shared base steps, acts
 * with clicks, drags and waits, and reads the outcome from the text that Look returns or from the
 * data singletons. ShopTest supplies the common helpers: Until runs a bounded number of frames,
 * and the readers cut values out of the Look text. Some tests change static state such as purchase
 * approval, skill levels or the last ad time; the purchase flag is put back in a finally block.
 */
using System;
using System.Collections.Generic;
using Example;
using Pet.AD;
using Pet.Data;
using Pet.Scene;
using Pet.State;
using Pet.UI;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Pet.Tests
{
    /// <summary>Shared steps of the shop tests: bounded frame loops and what Look shows.</summary>
    public abstract class ShopTest : GameTest
    {
        /// <summary>
        /// Joins the lines of multi-line Shows patterns so they match the line breaks carried by
        /// the Look text.
        /// </summary>
        protected static readonly string NL = Environment.NewLine;

        /// <summary>Runs frames until the condition holds, for at most the given game time; says whether it came.</summary>
        protected static bool Until(Func<bool> condition, float seconds)
        {
            // Runs at most (int)(seconds / FrameTime) frames, with the quotient truncated. The
            // condition is checked before each frame, so one that already holds costs no frame.
            for (int i = 0; i < (int)(seconds / UnityHost.FrameTime); i++)
            {
                if (condition()) return true;
                UnityHost.Frame();
            }
            // One last check after the final frame, so a condition reached on that frame still
            // counts.
            return condition();
        }

        /// <summary>
        /// Plain substring test over the whole Look text, so a pattern may span several lines.
        /// </summary>
        protected static bool Shows(string text) { return Game.Look().Contains(text); }

        /// <summary>The monster's line of Look: its position and the animation it plays.</summary>
        protected static string MonsterLine()
        {
            string look = Game.Look();
            // Returns everything from the monster entry to the end of Look, not a single line, and
            // callers only use Contains on it. With no monster in Look, IndexOf gives -1 and
            // Substring throws ArgumentOutOfRangeException.
            return look.Substring(look.IndexOf("monster:", StringComparison.Ordinal));
        }

        protected static bool PlayUIShown { get { return Shows("GamePlayUI(Clone)"); } }

        /// <summary>The amount the open reward window shows.</summary>
        protected static int RewardShown()
        {
            string look = Game.Look();
            // The amount sits in quotes after the Amount label. The skip of 8 is the length of
            // Amount plus a space and a quote, so parsing starts at the first digit.
            int at = look.IndexOf("Amount \"", StringComparison.Ordinal);
            // With no reward window in Look, the test fails here instead of parsing.
            Assert.True(at >= 0, "no reward window");
            at += 8;
            // Reads up to the closing quote, so Amount "99" gives 99. int.Parse throws on text
            // that is not a number.
            return int.Parse(look.Substring(at, look.IndexOf('"', at) - at));
        }

        protected static int LiveCount(string name)
        {
            int n = 0;
            // Counts exact name matches over all host objects. The null check skips objects Unity
            // has destroyed, which compare equal to null.
            foreach (GameObject go in UnityHost.Objects) if (go != null && go.name == name) n++;
            return n;
        }

        protected static void SetSkill(PlayerDataDynamic.SkillItemType type, int level)
        {
            // Writes straight to the player singleton, so the level stays set for the rest of the
            // test and the skill getters read it.
            PlayerDataDynamic.Instance.SetSkill(type, level);
        }
    }

    /// <summary>Jobs 7 and 8: the mini-game and the works; the queue the scenes wait in.</summary>
    public class SceneShopTests : ShopTest
    {
        [Fact]
        public void MiniGameIsPaidAtTheDiscountHidesThePlayUIAndChangesEnergyAndLoyaltyAtTheEnd()
        {
            Play();
            Hatch();
            // Level 1 cuts prices by the table's 25. Game 10 lists at 40, so the charge is 40 less
            // 25%, which is 30.
            SetSkill(PlayerDataDynamic.SkillItemType.CostDownM, 1);
            int money = Money, energy = Data.monsterEnergy, loyalty = Data.monsterLoyalty;
            Assert.True(Game.Click("Game"));
            Assert.True(Game.Drag(1, 360, 500));
            // The drop pays at once, before the scene begins.
            Assert.Equal(money - 30, Money);

            // The wait is bounded because the monster may walk to the spot first, so the scene can
            // start well after the drop.
            Assert.True(Until(() => GameState.IsScene, 10f));
            Assert.Contains("(1.50, -1.50) Game10_Utility", MonsterLine());
            Assert.False(PlayUIShown);
            // Energy and loyalty change only at the scene's end, which falls between 5 and 5.4 s
            // after it starts. The play UI stays hidden the whole time.
            Game.Wait(5f);
            Assert.False(PlayUIShown);
            Assert.Equal(energy, Data.monsterEnergy);
            Game.Wait(0.4f);
            Assert.True(PlayUIShown);
            Assert.True(GameState.IsGamePlay);
            // At the end energy drops by 10 and loyalty rises by 10, with no second charge.
            Assert.Equal(energy - 10, Data.monsterEnergy);
            Assert.Equal(loyalty + 10, Data.monsterLoyalty);
            Assert.Equal(money - 30, Money);
        }

        [Fact]
        public void WorkPaysItsMoneyAndTheIncomeShareWhenTheCoinLands()
        {
            Play();
            Hatch();
            // Income level 1 adds 25%, which on work 4's 40 is 10 more.
            SetSkill(PlayerDataDynamic.SkillItemType.Income, 1);
            int money = Money, energy = Data.monsterEnergy, loyalty = Data.monsterLoyalty;
            Assert.True(Game.Click("Work"));
            Assert.True(Game.Drag(1, 360, 500));

            Assert.True(Until(() => GameState.IsScene, 10f));
            // The work's spot is (-1.50, -1.50), and unlike the game, the play UI stays up during
            // it.
            Assert.Contains("(-1.50, -1.50) Work4_Utility", MonsterLine());
            Assert.True(PlayUIShown);
            // At 4.8 s the work is still running and nothing has been paid. Money comes only when
            // the coin lands.
            Game.Wait(4.8f);
            Assert.True(GameState.IsScene);
            Assert.Equal(money, Money);
            Assert.True(Until(() => Money != money, 5f));
            // 40 from the table plus the 10 income share. The work costs 10 energy and gives 2
            // loyalty.
            Assert.Equal(money + 40 + 10, Money);
            Assert.Equal(energy - 10, Data.monsterEnergy);
            Assert.Equal(loyalty + 2, Data.monsterLoyalty);
        }

        [Fact]
        public void AtNoLoyaltyTheMonsterRefusesTheWorkOnTheWay()
        {
            Play();
            Hatch();
            Data.SetMonsterLoyalty(0);
            // Far from the work's spot: the walk there outlasts a clip, whose end is where the monster decides.
            Monster.Instance.transform.position = new Vector3(2f, -1.5f, 0f);
            int money = Money;
            Assert.True(Game.Click("Work"));
            Assert.True(Game.Drag(1, 360, 500));

            // Once the work is queued every walk leads to it; the first thing that comes on the way is the refusal.
            Assert.True(Until(() => MonsterLine().Contains("Walk_"), 5f));
            // The first of these to appear settles the test: either the work's clip or one of the
            // two refusal clips.
            string[] ends = { "Work4_Utility", "Anger_Utility", "Dismay_Utility" };
            Assert.True(Until(() => Array.Exists(ends, e => MonsterLine().Contains(e)), 5f));
            string refusal = MonsterLine();
            Assert.DoesNotContain("Work4_Utility", refusal);
            Game.Wait(0.5f);
            // Half a second later the clip has not changed, so the refusal holds and the work does
            // not start.
            Assert.Equal(refusal, MonsterLine());
            Assert.True(GameState.IsGamePlay);
            Assert.Equal(money, Money);
        }

        [Fact]
        public void ScenesAreServedInTheOrderTheyCameAndAQueuedGameIsNotLoadedOrChargedAgain()
        {
            Play();
            Hatch();
            int money = Money;
            Assert.True(Game.Click("Game"));
            Assert.True(Game.Drag(1, 360, 500));
            // A second drop of the same game while it is queued is neither loaded nor charged, and
            // LoadGame returns false for it too.
            Assert.True(Game.Drag(1, 360, 500));
            Assert.False(GameStateService.LoadGame(10));
            // One charge of 40 at full price, since no discount skill is set.
            Assert.Equal(money - 40, Money);
            Assert.Equal(1, LiveCount("Game_10(Clone)"));
            Assert.True(Game.Click("Work"));
            Assert.True(Game.Drag(1, 360, 500));
            // The queue keeps arrival order, listed by clone name: the game first, then the work.
            Assert.Equal(new[] { "Game_10(Clone)", "Work_4(Clone)" }, SceneLoader.Instance.listScenes.ConvertAll(s => s.name));

            Assert.True(Until(() => GameState.IsScene, 10f));
            Assert.Contains("Game10_Utility", MonsterLine());
            // The game's scene must end and return to play before the work's scene starts.
            Assert.True(Until(() => GameState.IsGamePlay, 6f));
            Assert.True(Until(() => GameState.IsScene, 10f));
            Assert.Contains("Work4_Utility", MonsterLine());
            // After its scene the game's clone is gone, which lets it be bought again below.
            Assert.Equal(0, LiveCount("Game_10(Clone)"));

            // Gone from the scene, the game can be loaded and paid again.
            Assert.True(Game.Click("Game"));
            Assert.True(Game.Drag(1, 360, 500));
            // A second full charge, so 40 + 40 = 80 in all.
            Assert.Equal(money - 80, Money);
        }
    }

    /// <summary>Job 11: the skill store.</summary>
    public class StoreShopTests : ShopTest
    {
        [Fact]
        public void StoreSellsLevelsAndPartLocksAndShowsNoMoneyWhenShort()
        {
            Play();
            Hatch();
            // 100 at start plus the 100 from hatching.
            Assert.Equal(200, Money);
            Assert.True(Game.Click("Store"));
            // Income level 1 costs 100. The entry then shows its new value of +25% and the next
            // level's price of 300.
            Assert.True(Game.Click("Buy_Income"));
            Assert.Equal(100, Money);
            Assert.Equal(1, PlayerDataDynamic.Instance.dictSkills[PlayerDataDynamic.SkillItemType.Income]);
            Assert.True(Shows("Value \"Income +25%\"" + NL + "      Buy_Income [button]" + NL + "        Price \"300\""));
            // The spend effect's clone sits on its own line in Look, hence the newlines around it.
            Assert.True(Shows(NL + "SpendMoneyEffect(Clone)" + NL));

            // 100 is short of the next level's 300.
            Assert.False(Shows("NoMoney <NoMoney>"));
            Assert.True(Game.Click("Buy_Income"));
            // A purchase the player can't afford opens the NoMoney window and changes neither
            // money nor level.
            Assert.True(Shows("NoMoney <NoMoney>"));
            Assert.Equal(100, Money);
            Assert.Equal(1, PlayerDataDynamic.Instance.dictSkills[PlayerDataDynamic.SkillItemType.Income]);

            // A part lock costs 50, leaving 50. Once bought, the part shows Locked and its buy
            // button no longer answers a click.
            Assert.True(Game.Click("Buy_DontChange_Hat"));
            Assert.Equal(50, Money);
            Assert.True(Shows("  DontChange_Hat" + NL + "      Value \"Locked\"" + NL + "    DontChange_Head"));
            Assert.False(Game.Click("Buy_DontChange_Hat"));
        }
    }

    /// <summary>Jobs 12 and 13: the coin shop and the ads.</summary>
    public class CoinAndAdShopTests : ShopTest
    {
        [Fact]
        public void CoinShopShowsThePacksPaysNothingWhenDeclinedAndCoinsAndNoAdsWhenApproved()
        {
            Play();
            int money = Money;
            Assert.True(Game.Click("Money"));
            // The money window lists each pack's coin count. Pack 30 is the 300-coin one.
            foreach (string coins in new[] { "300", "1000", "1800", "4000", "6500", "14000" })
                Assert.True(Shows("Info \"" + coins + " coins\""));

            Assert.True(Game.Click("Buy_30"));
            // Purchases are declined by default, so only the IAP window stays: no reward, no coins
            // and no ad removal.
            Game.Wait(0.5f);
            Assert.False(Shows("RewardUI"));
            Assert.True(Shows("IAPUI"));
            Assert.Equal(money, Money);
            Assert.False(PlayerDataDynamic.Instance.isBuyAD);

            try
            {
                // This static flag is shared by every test. The finally block resets it even if
                // the click throws.
                UnityPurchasing.ApprovePurchases = true;
                Assert.True(Game.Click("Buy_30"));
            }
            finally
            {
                UnityPurchasing.ApprovePurchases = false;
            }
            Assert.False(Shows("IAPUI"));
            // An approved pack closes the IAP window and opens the reward window for its 300
            // coins. The purchase also sets the ad-removal flag.
            Assert.Equal(300, RewardShown());
            Assert.True(PlayerDataDynamic.Instance.isBuyAD);
            Assert.True(Game.Click("OK"));
            // Coins arrive only after OK, paid out over the reward's countdown, hence the bounded
            // wait.
            Assert.True(Until(() => Money == money + 300, 6f));

            // Removal bought: a due ad does not come.
            Data.SetADTime(Now - 600);
            Assert.True(ADLoader.Instance.IsReady);
            Game.Wait(2f);
            Assert.False(Shows("RewardUI"));
            // The ad stays ready but is never played.
            Assert.True(ADLoader.Instance.IsReady);
        }

        [Fact]
        public void AdButtonPaysARewardAndAnAdComesByItselfAfterTenMinutes()
        {
            Play();
            int money = Money;
            // The shaking AD button marks a ready ad. After it plays, the shake stops until the
            // button shakes again.
            Assert.True(Shows("AD <ButtonShake> [button]"));
            Assert.True(Game.Click("AD"));
            Assert.False(Shows("AD <ButtonShake> [button]"));
            int amount = RewardShown();
            Assert.InRange(amount, 50, 99);
            Assert.True(Game.Click("OK"));
            Assert.True(Until(() => Money == money + amount, 6f));
            Game.Wait(1f);
            // A second later nothing more has been paid, so the reward is paid only once.
            Assert.Equal(money + amount, Money);

            // A ready ad waits for its time; 600 s after the last one it plays and rewards by itself.
            Assert.True(Until(() => Shows("AD <ButtonShake> [button]"), 6f));
            Game.Wait(2f);
            // For two seconds a ready ad waits and no reward comes, because its time is not yet
            // due.
            Assert.False(Shows("RewardUI"));
            Data.SetADTime(Now - 600);
            Assert.True(Until(() => Shows("RewardUI"), 2f));
        }
    }

    /// <summary>Jobs 14, 15 and 17: sharing, the reward payout and the money label.</summary>
    public class RewardShopTests : ShopTest
    {
        [Fact]
        public void ShareShowsTheTextWithTheLinkAndRewardsUntilTheShareLimit()
        {
            Play();
            Assert.True(Game.Click("Share"));
            // The expected input text is localized text 5 in English, then the share link and two
            // newlines, each newline escaped the way Look prints it.
            string text = (LocalizedTextDataManager.Instance.Find(5).English + "http://pet-share.example/PetShare.html\n\n").Replace("\n", "\\n");
            Assert.True(Until(() => Shows("Input [input] \"" + text + "\""), 1f));
            Assert.True(Game.Click("OK"));
            Assert.False(Shows("ShareInputUI"));
            Assert.False(Shows("LoadingUI"));
            // Confirming pays 50 to 99 coins with no loading window, and the share count becomes
            // 1.
            Assert.InRange(RewardShown(), 50, 99);
            Assert.Equal(1, PlayerDataDynamic.Instance.fb);
            Assert.True(Game.Click("OK"));
            Assert.True(Until(() => PlayerDataDynamic.Instance.reward == 0, 6f));

            // At a share count of 3 the share window still opens and confirms, but no reward comes
            // and the count stays 3.
            PlayerDataDynamic.Instance.SetFB(3);
            Assert.True(Game.Click("Share"));
            Assert.True(Until(() => Shows("ShareInputUI"), 1f));
            Assert.True(Game.Click("OK"));
            Assert.False(Shows("RewardUI"));
            Assert.Equal(3, PlayerDataDynamic.Instance.fb);
            Assert.Equal(0, PlayerDataDynamic.Instance.reward);
        }

        [Fact]
        public void RewardPaysInStepsOfItsTenthAsTheWindowCountsDown()
        {
            Play();
            int money = Money;
            Assert.True(Game.Click("AD"));
            int amount = RewardShown();
            Assert.True(Game.Click("OK"));
            // The first tick after OK shows the amount less one step, so the difference is the
            // step. For example, 99 paid in steps of 9 takes 11 steps.
            int step = amount - RewardShown();
            Assert.Equal(0, amount % step);
            Assert.InRange(amount / step, 10, 12);

            // The window shows what is left after each step; each coin pays one step when it lands
            // (coins flying alike may land in the same frame).
            var shown = new List<int> { amount, amount - step };
            var rises = new List<int>();
            int last = money;
            // Runs at most 180 frames and stops early once the whole amount is paid.
            for (int i = 0; i < 180 && Money < money + amount; i++)
            {
                UnityHost.Frame();
                // Records only values that differ from the last one, so a value shown over several
                // frames counts once.
                if (Shows("RewardUI") && RewardShown() != shown[shown.Count - 1]) shown.Add(RewardShown());
                if (Money != last) { rises.Add(Money - last); last = Money; }
            }
            // The shown values run from the amount down to one step, e.g. 99, 90, ..., 9 for 11
            // values. Zero is never recorded because the window is gone by then.
            Assert.Equal(amount / step, shown.Count);
            for (int i = 1; i < shown.Count; i++) Assert.Equal(step, shown[i - 1] - shown[i]);
            Assert.False(Shows("RewardUI"));
            // More than one rise means the reward is not paid as a lump, and each rise is a whole
            // number of steps.
            Assert.True(rises.Count > 1);
            Assert.All(rises, r => Assert.Equal(0, r % step));
            Assert.Equal(money + amount, Money);
            Assert.Equal(0, PlayerDataDynamic.Instance.reward);
        }

        [Fact]
        public void ARewardLeftByAQuitIsPaidAtTheNextStart()
        {
            Play();
            int money = Money;
            Assert.True(Game.Click("AD"));
            int amount = RewardShown();
            Assert.True(Game.Click("OK"));
            // 0.3 s after OK no coin has landed, so the whole reward is still pending at the quit.
            Game.Wait(0.3f);
            Assert.Equal(money, Money);
            Game.Quit();
            Restart();
            // The restart pays the pending reward in full at once, clears it, and the label shows
            // the new total.
            Assert.Equal(money + amount, Money);
            Assert.Equal(0, PlayerDataDynamic.Instance.reward);
            Assert.True(Shows("MoneyLabel \"" + (money + amount) + "\""));
        }

        [Fact]
        public void MoneyLabelFollowsTheMoneyAndSpendingShowsTheSpendEffect()
        {
            Play();
            Assert.True(Shows("MoneyLabel \"100\""));
            Hatch();
            Assert.True(Shows("MoneyLabel \"200\""));
            Assert.Equal(0, LiveCount("SpendMoneyEffect(Clone)"));
            Assert.True(Game.Click("Store"));
            Assert.True(Game.Click("Buy_Income"));
            Assert.True(Shows("MoneyLabel \"100\""));
            // The buy takes 100 and creates exactly one spend effect.
            Assert.Equal(1, LiveCount("SpendMoneyEffect(Clone)"));
            Game.Wait(0.9f);
            Assert.Equal(1, LiveCount("SpendMoneyEffect(Clone)"));
            Game.Wait(0.2f);
            // The effect lives between 0.9 and 1.1 s and is then destroyed.
            Assert.Equal(0, LiveCount("SpendMoneyEffect(Clone)"));
        }
    }

    /// <summary>The rules the jobs rest on: reward rounding, skill levels off the table, the game's discounted price.</summary>
    public class RuleShopTests : ShopTest
    {
        [Fact]
        public void RewardIsRoundedUpToAMultipleOfItsTenthAndPaidInFull()
        {
            Play();
            int money = Money;
            // A tenth of 95 is 9 by integer division, and rounding 95 up to a multiple of 9 gives
            // 99. That is the value both shown and stored as pending.
            GameStateService.ToRewardUI(2, 95);
            Assert.Equal(99, RewardShown());
            Assert.Equal(99, PlayerDataDynamic.Instance.reward);
            Assert.True(Game.Click("OK"));
            Assert.True(Until(() => PlayerDataDynamic.Instance.reward == 0, 6f));
            // Paid in full, so the 4 extra coins from rounding are given rather than dropped.
            Assert.Equal(money + 99, Money);

            GameStateService.ToRewardUI(2, 5);   // under ten: a coin a step
            Assert.Equal(5, RewardShown());
            Assert.True(Game.Click("OK"));
            Assert.True(Until(() => PlayerDataDynamic.Instance.reward == 0, 6f));
            // Running total 99 + 5 = 104.
            Assert.Equal(money + 104, Money);
        }

        [Fact]
        public void SkillLevelsOffTheTableGiveNoBonusInTheGettersAndTheStore()
        {
            Play();
            SkillListDataManager skills = SkillListDataManager.Instance;
            // The getters are listed in the enum's order, which the cast of the loop index to
            // SkillItemType relies on.
            var getters = new Func<float>[] { skills.GetIncome, skills.GetCostDownM, skills.GetDownAge, skills.GetStartMoney, skills.GetUpAge, () => skills.GetUpEnergy() };
            for (int type = 0; type < getters.Length; type++)
            {
                // Levels 0 and 4 are outside the table and give 0, while level 2 is in it and
                // gives a bonus.
                foreach (int level in new[] { 0, 4 })
                {
                    SetSkill((PlayerDataDynamic.SkillItemType)type, level);
                    Assert.Equal(0f, getters[type]());
                }
                SetSkill((PlayerDataDynamic.SkillItemType)type, 2);
                Assert.NotEqual(0f, getters[type]());
            }

            SetSkill(PlayerDataDynamic.SkillItemType.Income, 4);
            SetSkill(PlayerDataDynamic.SkillItemType.CostDownM, 0);
            Assert.True(Game.Click("Store"));
            // The store shows +0% for the off-table Income level, and its buy button does not
            // answer a click.
            Assert.True(Shows("Value \"Income +0%\"" + NL + "    CostDownM"));
            Assert.False(Game.Click("Buy_Income"));
            // At level 0, CostDownM shows -0% and its first price of 100.
            Assert.True(Shows("Value \"Cost -0%\"" + NL + "      Buy_CostDownM [button]" + NL + "        Price \"100\""));
        }

        [Fact]
        public void BuyGameChargesTheSameDiscountedPriceEachTimeAndKeepsTheListPrice()
        {
            Play();
            SetSkill(PlayerDataDynamic.SkillItemType.CostDownM, 1);
            int money = Money;
            // The discount applies on every buy, 30 each time, while the table's listed 40 stays
            // unchanged.
            DynamicDataService.BuyGame(10);
            Assert.Equal(money - 30, Money);
            DynamicDataService.BuyGame(10);
            Assert.Equal(money - 60, Money);
            Assert.Equal(40, GameListDataManager.Instance.Find(10).Money);
        }
    }
}
