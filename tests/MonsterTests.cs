/*
 * Plays the game through the Game helpers (Click, Tap, Drag, Key, Wait, Pause) and checks the
 * outcome in three places: MonsterDataDynamic and PlayerDataDynamic, the stored PlayerPrefs keys,
 * and the text dump from Game.Look. MonsterGameTest parses that dump for the monster's animation
 * and the egg's countdown, and wraps the player's usual moves (buying a skill, feeding, setting
 * the age). Every class inherits GameTest, so each fact begins on a fresh app run with a new data
 * folder and random seed 7, and most then call Play and Hatch before touching the monster. Waits
 * poll in 0.1 s frames with a cap, so a rule that never comes true ends in a failed assert and not
 * a hang.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Example;
using Pet.Data;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Pet.Tests
{
    /// <summary>Jobs 4, 5, 6, 9, 10, 19 and 20 and the monster's rules: one class per job or group.</summary>
    public static class MonsterTests
    {
        /// <summary>What the monster tests read off the screen, and the player's moves they repeat.</summary>
        public abstract class MonsterGameTest : GameTest
        {
            /// <summary>
            /// Animation names the monster plays as a feeling; the walk test counts one only after
            /// an idle or walk was seen, and the tap test expects its reaction to be one of these.
            /// </summary>
            protected static readonly string[] Feelings = { "Full_Utility", "Happy_Utility", "Hungry_Utility", "Dismay_Utility", "Anger_Utility" };

            /// <summary>The animation the monster plays, as Look shows it.</summary>
            protected static string Playing()
            {
                // Multiline, so the match can fall on any line of the dump; the last run of
                // non-space characters on the "monster: (...)" line is the animation. A line
                // "monster: (1, 2, 0) Walk_Utility" gives "Walk_Utility". It is null while no
                // monster is shown, which is why callers use it only after Hatch.
                Match m = Regex.Match(Game.Look(), @"^monster: \(.*\) (\S+)$", RegexOptions.Multiline);
                return m.Success ? m.Groups[1].Value : null;
            }

            /// <summary>The egg's countdown on the canvas, or null when none shows.</summary>
            protected static int? Countdown()
            {
                // The number follows the countdown object's name in quotes and may be negative; it
                // is parsed with the invariant culture so the machine's locale cannot change the
                // result.
                Match m = Regex.Match(Game.Look(), "CountdownNumberEffect\\(Clone\\) \"(-?\\d+)\"");
                return m.Success ? int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) : (int?)null;
            }

            protected static Vector3 Position { get { return Monster.Instance.transform.position; } }

            /// <summary>Store, the skill's buy button, Close.</summary>
            protected static void Buy(PlayerDataDynamic.SkillItemType skill)
            {
                // Each click must succeed, so a missing Buy_ button for that skill fails here and
                // not later in the test; Close leaves the store so the next tap or drag reaches
                // the game.
                Assert.True(Game.Click("Store"));
                Assert.True(Game.Click("Buy_" + skill));
                Assert.True(Game.Click("Close"));
            }

            /// <summary>Drags the first food out and lets the monster eat it (its age grows by a day).</summary>
            protected static void Feed()
            {
                int age = Data.MonsterNowAge;
                // Drags food item 1 to screen point (360, 500); the drag itself has to succeed,
                // which needs enough money.
                Assert.True(Game.Drag(1, 360, 500));
                // Up to 300 frames of 0.1 s, that is 30 s of game time, for the monster to walk to
                // the food and eat; the loop ends on the first change of age.
                for (int i = 0; i < 300 && Data.MonsterNowAge == age; i++) Game.Wait(0.1f);
                Assert.Equal(age + 1, Data.MonsterNowAge);
            }

            /// <summary>Sets the monster's age in whole days through its stored create time (a game day is 3600 real seconds).</summary>
            protected static void SetAge(int days)
            {
                // Moves the stored create time back by days × 3600 seconds; the 3600L keeps the
                // product in long. SetAge(12) puts it 43200 s before now, and a negative count
                // puts it in the future, giving a negative age.
                Data.SetCreateTime(Now - days * 3600L);
            }
        }

        /// <summary>Job 4: the egg.</summary>
        public class EggTests : MonsterGameTest
        {
            [Fact]
            public void TapsBringTheHatchNearerAndTheHatchPaysTheStartMoneyWithItsSkill()
            {
                Play();
                // Buying at 100 coins leaves 0, so the 125 seen later comes from the hatch alone.
                Buy(PlayerDataDynamic.SkillItemType.StartMoney);   // 100 coins, +25 % start money
                Assert.Equal(0, Money);

                long begin = Data.monsterBeginTime;
                // The egg's begin time lies ahead of now; the countdown shows at least 1 even when
                // that time is already reached.
                Assert.InRange(Countdown().Value, Math.Max(1, begin - Now), 10);
                Assert.DoesNotContain("monster:", Game.Look());

                // Now is read before and after the tap because the clock may tick in between; the
                // countdown is checked against both readings.
                long before = Now;
                Assert.True(Game.Tap("EggHit_3"));
                long after = Now;
                // A tap moves the hatch time one second nearer, in memory and in the stored
                // MONSTER_CREATE_TIME string alike.
                Assert.Equal(begin - 1, Data.monsterBeginTime);
                Assert.Equal((begin - 1).ToString(CultureInfo.InvariantCulture), PlayerPrefs.GetString("MONSTER_CREATE_TIME"));
                Assert.InRange(Countdown().Value, begin - 1 - after, begin - 1 - before);

                // Tap returns false once the egg is gone, which ends the loop before ten taps if
                // the hatch comes sooner.
                for (int i = 0; i < 10 && Game.Tap("EggHit_1"); i++) { }
                Assert.True(Monster.Instance != null);
                Assert.Contains("monster:", Game.Look());
                Assert.True(Data.isCreated);
                Assert.Null(Countdown());
                Assert.Equal(0, Money);      // the coin is still on its way
                Game.Wait(3f);
                // 100 + 25 % of 100 = 125, paid when the coin arrives within the three seconds
                // waited.
                Assert.Equal(125, Money);    // Restart_Money_Amount 100 + 25 %
            }

            [Fact]
            public void FragmentsTakenByASceneLoadAreCountedDown()
            {
                // TotalEgg is private and static, so it is read by reflection; static means it
                // outlives the scene load below.
                FieldInfo total = typeof(EggParticle).GetField("TotalEgg", BindingFlags.NonPublic | BindingFlags.Static);
                Play();
                int before = (int)total.GetValue(null);
                Assert.True(Game.Tap("EggHit_1"));
                // One tap throws two fragments.
                Assert.Equal(before + 2, (int)total.GetValue(null));
                SceneManager.LoadScene("Main");   // within the fragments' three seconds
                Game.Wait(0.1f);
                // Fragments destroyed by the load take themselves off the count, so it falls back
                // to where it was before the tap.
                Assert.Equal(before, (int)total.GetValue(null));
            }
        }

        /// <summary>Job 5: the monster's life on its own, a tap, its size.</summary>
        public class LifeTests : MonsterGameTest
        {
            [Fact]
            public void MonsterIdlesFeelsAndWalksInTurn()
            {
                Play();
                Hatch();
                // other is set by an idle or a walk; a feeling counts only after one of them, so a
                // reaction seen right after the hatch does not pass the check.
                bool idle = false, feeling = false, walk = false, moved = false, other = false;
                Vector3 last = Position;
                // At most 600 frames of 0.1 s, 60 s of game time; it stops as soon as all four
                // have been seen.
                for (int i = 0; i < 600 && !(idle && feeling && walk && moved); i++)
                {
                    Game.Wait(0.1f);
                    string playing = Playing();
                    if (playing.StartsWith("Idle_")) idle = other = true;
                    else if (playing.StartsWith("Walk_")) { walk = other = true; moved |= Position != last; }
                    else if (other && Feelings.Contains(playing)) feeling = true;
                    last = Position;
                }
                Assert.True(idle, "idle");
                Assert.True(feeling, "feeling");
                Assert.True(walk, "walk");
                Assert.True(moved, "moved while walking");
            }

            [Fact]
            public void TapStopsTheWalkingMonsterAndItReacts()
            {
                Play();
                Hatch();
                // Taps count between 25 % and 90 % of the screen height: y -2.5 to 4 in the world.
                Vector3 before = Position;
                // Waits for a walk that is moving this frame with y above -2.4, a margin inside
                // the counted band so the tap below lands on the monster.
                for (int i = 0; i < 600 && !(Playing().StartsWith("Walk_") && Position != before && Position.y > -2.4f); i++)
                {
                    before = Position;
                    Game.Wait(0.1f);
                }
                Assert.StartsWith("Walk_", Playing());
                Assert.True(Game.Tap("Monster"));
                Assert.Contains(Playing(), Feelings);
                Vector3 at = Position;
                Game.Wait(0.5f);
                // Half a second later the monster stands where the tap caught it, so the tap ended
                // the walk.
                Assert.Equal(at, Position);
                // 0.5 is the age-0 size, so the shrink on the press has been reverted.
                Assert.Equal(0.5f, Monster.Instance.transform.localScale.x, 3);   // the press shrink is undone
            }

            [Fact]
            public void SizeGrowsWithAge()
            {
                Play();
                Hatch();
                Assert.Equal(0.5f, Monster.Instance.transform.localScale.x, 3);   // Monster_Min_Size at age 0
                // Key A adds twelve days; a life of 30 keeps the monster alive through them.
                Data.SetMonsterMaxLife(30);   // so that 12 days do not end its life
                Game.Key(KeyCode.A);
                // The size is polled until it reaches 0.7, as the monster may take a few frames to
                // pick up its new age.
                for (int i = 0; i < 600 && Math.Abs(Monster.Instance.transform.localScale.x - 0.7f) > 0.001f; i++) Game.Wait(0.1f);
                Assert.Equal(0.7f, Monster.Instance.transform.localScale.x, 3);   // 0.5 + 0.5 * 12 / 30
            }
        }

        /// <summary>Job 6: feeding.</summary>
        public class FeedingTests : MonsterGameTest
        {
            [Fact]
            public void DraggedFoodIsPaidWalkedToAndEaten()
            {
                Play();
                Hatch();
                Buy(PlayerDataDynamic.SkillItemType.UpEnergy);   // 100 coins, +10 energy cap
                // After the hatch payout, the 100-coin skill leaves 100.
                Assert.Equal(100, Money);
                int life = Data.monsterMaxLife;

                Assert.True(Game.Drag(1, 360, 500));
                // The food costs 10 when dragged out.
                Assert.Equal(90, Money);
                Assert.NotNull(GameObject.FindWithTag("Food"));
                bool walked = false, ate = false;
                for (int i = 0; i < 300 && Data.MonsterNowAge == 0; i++)
                {
                    Game.Wait(0.1f);
                    string playing = Playing();
                    GameObject food = GameObject.FindWithTag("Food");
                    // Walking while the food still lies there means the monster went to it.
                    if (playing.StartsWith("Walk_") && food != null) walked = true;
                    if (playing == "Eat_Utility" && food != null)
                    {
                        ate = true;
                        // While eating, the monster stands within 0.1 world units of the food on
                        // x.
                        Assert.InRange(Position.x, food.transform.position.x - 0.1f, food.transform.position.x + 0.1f);
                    }
                }
                Assert.True(walked, "walked to the food");
                Assert.True(ate, "ate at the food");
                Assert.Null(GameObject.FindWithTag("Food"));
                Assert.Equal(1, Data.MonsterNowAge);
                Assert.Equal(life + 1, Data.monsterMaxLife);
                // The meal gives 10 energy: 100 + 10 = 110, below the cap of 105 at age 1 plus 10
                // from UpEnergy.
                Assert.Equal(110, Data.monsterEnergy);   // 100 + 10, under max 105 + 10
                Assert.Equal(110, PlayerPrefs.GetInt("MONSTER_ENERGY"));   // stored
            }
        }

        /// <summary>Job 9: evolution.</summary>
        public class EvolutionTests : MonsterGameTest
        {
            [Fact]
            public void TwoMealsSwitchThePartsAndRebuildTheMonster()
            {
                Play();
                Hatch();
                Monster first = Monster.Instance;
                Feed();
                // The first meal changes the hat's id to 1 and keeps the same monster object.
                Assert.Same(first, Monster.Instance);
                Assert.Equal(1, Data.GetPartID(Part.PartNames.Hat));

                Feed();
                Game.Wait(0.5f);
                // The second meal switches the parts and builds a new monster in place of the old.
                Assert.NotSame(first, Monster.Instance);
                // Unity objects compare as false once destroyed, so this proves the old monster is
                // gone.
                Assert.False(first);   // the old one is destroyed
                foreach (Part.PartNames name in Enum.GetValues(typeof(Part.PartNames)))
                {
                    // InHand2 is the only part name skipped; every other part must now be id 2 and
                    // appear in the dump under its part object's name.
                    if (name == Part.PartNames.InHand2) continue;
                    Assert.Equal(2, Data.GetPartID(name));
                    Assert.Contains("Part_" + name + "_Pet_0002_Front", Game.Look());
                }

                // Set up again in play: the anchor at the bone root is the new one alone.
                PartManager parts = Monster.Instance.partManager;
                // Setting the parts up again in play must not leave a second anchor under the bone
                // root.
                parts.CheckPartAndReSetup();
                Game.Wait(0.1f);
                Transform anchor = Assert.Single(parts.transBones.GetComponentsInChildren<Transform>(), t => t.name == "Monster_Anchor_DONT_MOVE");
                Assert.Same(parts.transBones, anchor.parent);
            }
        }

        /// <summary>Job 10: death.</summary>
        public class DeathTests : MonsterGameTest
        {
            [Fact]
            public void PastItsLifeTheMonsterDiesAndANewEggComes()
            {
                Play();
                Hatch();
                Buy(PlayerDataDynamic.SkillItemType.DontChange_Hat);
                // The bought lock counts 1 before the death.
                Assert.Equal(1, PlayerDataDynamic.Instance.dictSkills[PlayerDataDynamic.SkillItemType.DontChange_Hat]);

                Game.Key(KeyCode.A);
                // Each press of A adds 12.5 days, 25 in all, past any life between 10 and 20.
                Game.Key(KeyCode.A);   // 25 days, past any life of 10 to 20
                bool dead = false;
                // Up to 30 s for the death; dead records whether the Dead2 animation showed at any
                // frame on the way.
                for (int i = 0; i < 300 && Data.isCreated; i++)
                {
                    Game.Wait(0.1f);
                    dead |= Playing() == "Dead2_Utility";
                }
                Assert.True(dead, "played Dead");
                Assert.False(Data.isCreated);
                Assert.Equal(0, Data.monsterMaxLife);
                // A death takes the hat lock back, in memory and in PlayerPrefs; the -1 default
                // makes a deleted key fail the check.
                Assert.Equal(0, PlayerDataDynamic.Instance.dictSkills[PlayerDataDynamic.SkillItemType.DontChange_Hat]);
                Assert.Equal(0, PlayerPrefs.GetInt("SKILL_KEYDontChange_Hat", -1));
                // The created flag is deleted, not stored as false.
                Assert.False(PlayerPrefs.HasKey("MONSTER_IS_CREATED"));

                // Half a second after the death a new egg with its own countdown is shown.
                Game.Wait(0.5f);
                string look = Game.Look();
                Assert.Contains("EggHit_1", look);
                Assert.InRange(Countdown().Value, 1, 10);
            }
        }

        /// <summary>Job 19: a pause stops the clock of the monster's age and of the ads.</summary>
        public class PauseTests : MonsterGameTest
        {
            [Fact]
            public void AgeAndAdTimeStandStillWhilePaused()
            {
                Play();
                Hatch();
                // Gives AD_TIME a stored value 100 s old, so its shift during the pause can be
                // read.
                Data.SetADTime(Now - 100);
                long begin = Data.monsterBeginTime;
                long ad = long.Parse(PlayerPrefs.GetString("AD_TIME"), CultureInfo.InvariantCulture);
                int age = Data.MonsterNowAge;

                long paused = Now;
                Game.Pause();
                // Real sleep, since the game reads the real clock in whole seconds; 2.1 s lets at
                // least two of them go by.
                Thread.Sleep(2100);
                Game.Resume();
                long span = Now - paused;

                // Both stored times moved on by the paused span (whole seconds, read by the game in between).
                long shift = long.Parse(PlayerPrefs.GetString("MONSTER_CREATE_TIME"), CultureInfo.InvariantCulture) - begin;
                Assert.True(shift >= 2, "shift " + shift);
                // Whole-second reads make the shift equal to the span or one less: a span of 3 s
                // may shift the times by 2 or 3.
                Assert.InRange(shift, span - 1, span);
                Assert.Equal(begin + shift, Data.monsterBeginTime);
                Assert.Equal(ad + shift, long.Parse(PlayerPrefs.GetString("AD_TIME"), CultureInfo.InvariantCulture));
                // Both times moved by the same shift and the age did not grow while paused.
                Assert.Equal(age, Data.MonsterNowAge);
            }
        }

        /// <summary>Job 20: NowMonsterLife's fields and key A; IAPUI's test overlay.</summary>
        public class InspectorTests : MonsterGameTest
        {
            [Fact]
            public void InspectorShowsTheStatsAndKeyAAgesTheMonster()
            {
                Play();
                Hatch();
                // One frame so the inspector's fields show the hatched monster.
                Game.Wait(0.1f);
                Assert.Contains(string.Format("life: age 0, maxLife {0}, energy 100, loyalty 50, maxEnergy 100", Data.monsterMaxLife), Game.Look());

                long begin = Data.monsterBeginTime;
                Game.Key(KeyCode.A);
                // 1080000 / 24 = 45000 real seconds, 12.5 game days of 3600 s; the age shows 12
                // whole days, and max energy grows by 5 a day: 100 + 60 = 160.
                Assert.Equal(begin - 45000, Data.monsterBeginTime);   // 1080000 game seconds over Time_Scale 24
                Assert.Contains(string.Format("life: age 12, maxLife {0}, energy 100, loyalty 50, maxEnergy 160", Data.monsterMaxLife), Game.Look());
            }

            [Fact]
            public void TestOverlayShowsTheStatsWithSoundOnAndMusicOff()
            {
                Play();
                Hatch();
                // Turns music off while sound stays on, the one setting in which the overlay
                // shows.
                Assert.True(Game.Click("Music"));
                Assert.True(Game.Click("Money"));
                Assert.True(Game.Click("Test"));
                Game.Wait(0.1f);
                string expected = string.Format("gui: Age 0 | Max Age {0} | Energy 100 | Max Energy 100 | Loyalty 50", Data.monsterMaxLife);
                Assert.Contains(expected, Game.Look());

                Assert.True(Game.Click("Test"));   // a second click hides it
                Assert.DoesNotContain("gui:", Game.Look());
            }

            [Fact]
            public void TestOverlayStaysHiddenUnlessSoundIsOnAndMusicOff()
            {
                Play();
                // With music and sound both on, Test shows nothing.
                Assert.True(Game.Click("Money"));   // music and sound on
                Assert.True(Game.Click("Test"));
                Assert.DoesNotContain("gui:", Game.Look());
                Assert.True(Game.Click("Close"));

                Assert.True(Game.Click("Music"));
                // With both off it stays hidden too, so sound on and music off is needed.
                Assert.True(Game.Click("Sound"));   // both off
                Assert.True(Game.Click("Money"));
                Assert.True(Game.Click("Test"));
                Assert.DoesNotContain("gui:", Game.Look());
            }
        }

        /// <summary>MonsterDataDynamic's rules for age, life and energy, with the skill bonuses.</summary>
        public class LifeRuleTests : MonsterGameTest
        {
            [Fact]
            public void DeathAgeMovesWithUpAgeAndDownAge()
            {
                Play();
                Hatch();
                Data.SetMonsterMaxLife(20);
                var player = PlayerDataDynamic.Instance;
                // Sets the age, then checks IsDead at that age; with a life of 20, age 20 still
                // lives and 21 is dead.
                Action<int, bool> deadAt = (age, dead) => { SetAge(age); Assert.Equal(dead, Data.IsDead); };

                deadAt(20, false);
                deadAt(21, true);
                player.SetSkill(PlayerDataDynamic.SkillItemType.UpAge, 1);     // +25 %: 25
                deadAt(25, false);
                deadAt(26, true);
                player.SetSkill(PlayerDataDynamic.SkillItemType.UpAge, 0);
                // UpAge is reset to 0 first, so the 50 % cut applies alone: 20 × 0.5 = 10.
                player.SetSkill(PlayerDataDynamic.SkillItemType.DownAge, 2);   // -50 %: 10
                deadAt(10, false);
                deadAt(11, true);
                // The levels add up as percentages: 20 × (1 + 0.75 - 0.5) = 25.
                player.SetSkill(PlayerDataDynamic.SkillItemType.UpAge, 3);     // +75 % -50 %: 25
                deadAt(25, false);
                deadAt(26, true);
            }

            [Fact]
            public void LifeGainsStopAtTheMaximumButLossesApply()
            {
                Play();
                Hatch();
                Data.SetMonsterMaxLife(29);
                // A gain stops at the cap: 29 + 3 gives 30, and a further gain changes nothing.
                Data.IncreaseLife(3);
                Assert.Equal(30, Data.monsterMaxLife);
                Data.IncreaseLife(1);
                Assert.Equal(30, Data.monsterMaxLife);
                // A loss applies even at the cap and is stored.
                Data.IncreaseLife(-2);
                Assert.Equal(28, Data.monsterMaxLife);
                Assert.Equal(28, PlayerPrefs.GetInt("MONSTER_MAX_LIFE"));
            }

            [Fact]
            public void EnergyIsClampedBetweenItsFloorAndMaxEnergyPlusUpEnergy()
            {
                Play();
                Hatch();
                Data.SetMonsterEnergy(500);
                Assert.Equal(100, Data.monsterEnergy);   // max energy 100 at age 0
                PlayerDataDynamic.Instance.SetSkill(PlayerDataDynamic.SkillItemType.UpEnergy, 2);
                Data.SetMonsterEnergy(500);
                Assert.Equal(120, Data.monsterEnergy);   // + 20
                Data.SetMonsterEnergy(-500);
                // The floor is the higher of Min_Energy, -50, and minus the max energy.
                Assert.Equal(-50, Data.monsterEnergy);   // Min_Energy, above -100

                // A negative age lowers the max energy by 5 a day, 100 - 60 = 40, so -40 becomes
                // the floor.
                SetAge(-12);                             // max energy 100 - 60 = 40
                Data.SetMonsterEnergy(-500);
                Assert.Equal(-40, Data.monsterEnergy);   // -max energy, above Min_Energy

                // A fractional Energy_Scale keeps its fraction: 100 + 12 × 0.5 = 106, not rounded
                // to a whole step.
                ConfigDataManager.Instance.Find("Energy_Scale").Value = "0.5";
                SetAge(12);
                Assert.Equal(106, Data.MonsterMaxEnergy);   // a fractional scale counts: 100 + 12 * 0.5
            }

            [Fact]
            public void StoredLifeAboveTheMaximumIsPulledDownOnLoad()
            {
                Play();
                Hatch();
                Data.SetMonsterMaxLife(45);
                Restart();
                // A stored life of 45 is cut to the 30 cap when the data load again.
                Assert.Equal(30, Data.monsterMaxLife);

                SetAge(40);
                Data.SetMonsterMaxLife(45);
                Restart();
                // At age 40, already past 30, the cap becomes age + 3 = 43.
                Assert.Equal(43, Data.monsterMaxLife);   // past 30 already: age + 3
            }
        }

        /// <summary>The part choice and the part locks.</summary>
        public class PartRuleTests : MonsterGameTest
        {
            [Fact]
            public void TiedCountersGoToTheLaterRow()
            {
                Play();
                Hatch();
                PlayerPrefs.SetInt("PART_HAT_0001", 10);
                PlayerPrefs.SetInt("PART_HAT_0002", 10);
                PlayerPrefs.SetInt("PART_HEAD_0001", 15);
                PlayerPrefs.SetInt("PART_HEAD_0002", 10);
                // Saved before Restart so the new run loads these counters.
                PlayerPrefs.Save();
                Restart();   // the counters as loaded
                // Hat counters tie at 10 and the later row, 0002, wins; head 15 against 10 picks
                // 0001.
                Assert.Equal(2, Data.GetPartID(Part.PartNames.Hat));
                Assert.Equal(1, Data.GetPartID(Part.PartNames.Head));

                // The monster hatched before the restart is still stored, so Play leads straight
                // to it with no Hatch.
                Play();
                Feed();      // the counters as they grow: head 15 against 10 + 5
                // The meal brings the head counters to a tie, and the tie again goes to the later
                // row.
                Assert.Equal(2, Data.GetPartID(Part.PartNames.Head));
            }

            [Fact]
            public void BoughtPartLockKeepsTheCurrentPart()
            {
                Play();
                Hatch();
                Buy(PlayerDataDynamic.SkillItemType.DontChange_Hat);
                Feed();
                Feed();
                // The locked hat stays at 1 while the unlocked head moves on to 2 after two meals.
                Assert.Equal(1, Data.GetPartID(Part.PartNames.Hat));
                Assert.Equal(2, Data.GetPartID(Part.PartNames.Head));
                Game.Wait(0.5f);
                // The rebuilt monster still wears the hat 1 part object.
                Assert.Contains(Monster.Instance.GetComponentsInChildren<Part>(), p => p.name == "Part_Hat_Pet_0001_Front");

                Restart();   // the lock is stored
                // The lock survives a restart.
                Assert.Equal(1, Data.GetPartID(Part.PartNames.Hat));
            }
        }
    }
}
