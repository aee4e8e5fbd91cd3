/*
 * Checks the game's start: the tables and saved player data load, the first run takes its language
 * from the system culture, and Play opens the game view with the egg and the money button.
 */
using System.Globalization;
using Example;
using Pet.Data;
using Pet.UI;
using UnityEngine;
using Xunit;

namespace Pet.Tests
{
    /// <summary>Jobs 1 to 3: start, menu and language.</summary>
    public class StartTests : GameTest
    {
        [Fact]
        public void StartLoadsEveryTableAndTheSavedData()
        {
            // Reads one known value from each table right after start, showing that every load
            // ran.
            Assert.Equal("24", ConfigDataManager.Instance.Find("Time_Scale").Value);
            Assert.Equal(10, FoodListDataManager.Instance.Find(1).Money);
            Assert.Equal(40, GameListDataManager.Instance.Find(10).Money);
            Assert.Equal(40, WorkListDataManager.Instance.Find(4).Money);
            Assert.Equal(300, IAPListDataManager.Instance.Find(30).Coin);
            Assert.Equal("{0} coins", LocalizedTextDataManager.Instance.Find(120002).English);
            Assert.Equal(25, SkillListDataManager.Instance.Find(1).CostDownM);
            Assert.Equal(new[] { 1, 2 }, System.Array.ConvertAll(PartHatListDataManager.Instance.ToArray(), p => p.ID));
            Assert.Equal(100, Money);
            Assert.False(Data.isCreated);
            Assert.Contains("Play", Game.Look());

            PlayerDataDynamic.Instance.IncreaseMoney(23);
            // Money is saved, so 100 + 23 survives the restart as 123.
            Restart();
            Assert.Equal(123, Money);
        }

        [Fact]
        public void FirstRunTakesTheLanguageFromTheSystemCulture()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                // Only the first run reads the culture: zh-TW picks Traditional Chinese, and after
                // a restart under en-US the stored choice stays.
                CultureInfo.CurrentCulture = new CultureInfo("zh-TW");
                NewPlayer();
                Assert.Equal((int)Language.Tradition_Chinese, SettingDataDynamic.Instance.languageState);
                CultureInfo.CurrentCulture = new CultureInfo("en-US");
                Game.Quit();
                Restart();
                Assert.Equal((int)Language.Tradition_Chinese, SettingDataDynamic.Instance.languageState);
            }
            finally
            {
                // CurrentCulture is set per thread and restored here so later tests on this thread
                // see the original culture.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void PlayEntersTheGameWithTheEggAndTheMoneyWindow()
        {
            Play();
            string look = Game.Look();
            Assert.Contains("GamePlayUI", look);
            Assert.Contains("Egg", look);
            Assert.Contains("Money [button]", look);
            Assert.True(Pet.State.GameState.IsGamePlay);
        }
    }
}
