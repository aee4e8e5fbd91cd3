/*
 * Checks the settings switches, the one-time hints, the item strip's tabs and scrolling, and the
 * effects. The tests drive the game and read the Look text, the settings and player data, and live
 * components. Find fetches a component from a named active object, so the tests can read a
 * controller's fields and image colors directly.
 */
using System.Linq;
using Example;
using Pet.Audio;
using Pet.Data;
using Pet.Effect;
using Pet.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Pet.Tests
{
    /// <summary>Jobs 16, 18, 21 and 22: the switches, the hints, the item strip and the effects.</summary>
    public class UiTests : GameTest
    {
        static T Find<T>(string name) where T : Component
        {
            // Takes the last matching active object in UnityHost.Objects order, and returns null
            // when none matches.
            GameObject go = UnityHost.Objects.LastOrDefault(o => o.activeInHierarchy && o.name == name);
            return go == null ? null : go.GetComponent<T>();
        }

        [Fact]
        public void MusicAndSoundSwitchesAreStoredAndStopTheMusic()
        {
            // A language change reloads Main first: the switches still show the stored settings.
            Assert.True(Game.Click("TraditionalChinese"));
            Game.Wait(0.5f);
            // Music is playing after the reload, so the switch test starts with music on.
            Assert.True(AudioManager.Instance.audioMusic.isPlaying);

            Assert.True(Game.Click("Music"));
            Assert.False(SettingDataDynamic.Instance.musicState);
            Assert.False(AudioManager.Instance.audioMusic.isPlaying);
            Assert.True(Game.Click("Sound"));
            Assert.False(SettingDataDynamic.Instance.audioState);
            // Carriage returns are stripped so the pattern can use a plain newline. The Music
            // button then shows Off.
            Assert.Contains("Music [button]\n      Off", Game.Look().Replace("\r", ""));

            Game.Quit();
            Restart();
            Assert.False(SettingDataDynamic.Instance.musicState);
            Assert.False(SettingDataDynamic.Instance.audioState);
            Game.Wait(1f);
            // After the restart the stored switch keeps the music silent, even a second later.
            Assert.False(AudioManager.Instance.audioMusic.isPlaying);

            Assert.True(Game.Click("Music"));
            // Switching music back on starts it at once.
            Assert.True(AudioManager.Instance.audioMusic.isPlaying);
        }

        [Fact]
        public void EachHintShowsOnce()
        {
            Play();
            Assert.Contains("TeachTouch", Game.Look());
            // Showing the hint sets its flag, and after a restart the touch hint does not return.
            Assert.True(PlayerDataDynamic.Instance.teachEgg);

            Restart();
            Play();
            Assert.DoesNotContain("TeachTouch", Game.Look());
            Hatch();
            Assert.Contains("TeachDrag", Game.Look());
            UnityHost.PressMouse();
            Game.Wait(0.1f);
            // A single press removes the drag hint.
            Assert.DoesNotContain("TeachDrag", Game.Look());

            Assert.True(Game.Click("Game"));
            Assert.True(Game.Drag(1, 360, 500));
            Assert.Contains("TeachGame", Game.Look());
            Assert.True(PlayerDataDynamic.Instance.teachGame);
            // Buying a game shows its hint and sets only its own flag, so the work hint stays
            // unset.
            Assert.False(PlayerDataDynamic.Instance.teachWork);
        }

        [Fact]
        public void TabsSwitchTheStripAndTheTipsFollowTheScroll()
        {
            Play();
            ItemMenuController menu = Find<ItemMenuController>("ItemMenu");
            // The strip holds 3 items at start and 6 under the Work tab.
            Assert.Equal(3, menu.gridLayoutGroup_Item.transform.childCount);

            Assert.True(Game.Click("Work"));
            Game.Wait(0.2f);
            Assert.Equal(6, menu.gridLayoutGroup_Item.transform.childCount);
            // The selected tab is tinted 0.6 gray and the others stay white. At the start of the
            // strip only the next tip shows.
            Assert.Equal(new Color(0.6f, 0.6f, 0.6f), Find<Image>("Work").color);
            Assert.Equal(Color.white, Find<Image>("Food").color);
            Assert.False(menu.gobjTipBack.activeSelf);
            Assert.True(menu.gobjTipNext.activeSelf);

            // A sideways drag scrolls the strip instead of picking an item up.
            Assert.True(Game.Drag(3, 0, 160));
            // No live SelectedItem after the drag, so nothing was picked up.
            Assert.Null(Live<SelectedItem>());
            Assert.True(menu.gobjTipBack.activeSelf);
            Assert.True(menu.gobjTipNext.activeSelf);
            Assert.True(Game.Drag(4, -400, 160));
            // Scrolled to the far end, the next tip hides.
            Assert.False(menu.gobjTipNext.activeSelf);

            // A tab switch puts the strip back to its start, and the tips follow.
            Assert.True(Game.Click("Food"));
            Assert.False(menu.gobjTipBack.activeSelf);
            Assert.True(menu.gobjTipNext.activeSelf);

            // An item scrolled into view is picked up where it shows now: the fifth work.
            Assert.True(Game.Click("Work"));
            Assert.True(Game.Drag(3, 0, 160));
            Assert.True(Game.Drag(5, 360, 500));
            Assert.Contains("Work_8(Clone)", Game.Look());
        }

        [Fact]
        public void EffectsCountDownFlyAndFollowTheirDepth()
        {
            Play();
            int ended = 0;
            // Counts down from 3 in one-second steps and calls back once at the end.
            EffectLoader.Instance.CreateCountdownNumber(new Vector2(0, 100), 3, () => ended++);
            Game.Wait(0.1f);
            Assert.Contains("CountdownNumberEffect(Clone) \"3\"", Game.Look());
            Game.Wait(1f);
            Assert.Contains("CountdownNumberEffect(Clone) \"2\"", Game.Look());
            Game.Wait(2.1f);
            Assert.Equal(1, ended);

            int landed = 0;
            EffectLoader.Instance.CreateMoney(Vector3.zero, () => landed++);
            Game.Wait(1f);
            // The coin flies for between 1 and 4 s before its landing callback runs once, and its
            // trail effect is then destroyed.
            Assert.Equal(0, landed);
            Game.Wait(3f);
            Assert.Equal(1, landed);
            Assert.Null(Live<TrailMoveEffect>());

            // The button effect wraps the button's children and plays its state.
            Transform ad = Find<Transform>("AD");
            // The first child of the AD button is the wrapper that the button effect adds.
            Assert.Equal("AnimationSpace", ad.GetChild(0).name);
            Assert.Contains("AD <ButtonShake> [button]", Game.Look());

            Hatch();
            foreach (Anima2D.SpriteMeshInstance sprite in Monster.Instance.partManager.transSprites.GetComponentsInChildren<Anima2D.SpriteMeshInstance>())
            {
                // Each monster sprite's sorting order equals its local z truncated to an int, so
                // depth sets the drawing order.
                Assert.Equal((int)sprite.transform.localPosition.z, sprite.sortingOrder);
            }
        }
    }
}
