/*
 * Chooses animation names for the pet, each in the "Type_Suffix" form that AnimationManager splits
 * into folder and clip names. Most properties return a fixed "_Utility" name. Walk, Idle and
 * Feeling pick at random from the monster's current first part IDs, energy and loyalty in
 * MonsterDataDynamic, so each read can return a different name.
 */
using System.Collections.Generic;
using UnityEngine;
using Pet.Data;
using Pet.State;

using EvtaRio.Common;
using Anima2D;

namespace Pet.Animation
{
    public class AnimationService
    {
        public static string Walk
        {
            get
            {
                // Random.Range with ints excludes the upper bound, so this is a 50% chance. If it
                // hits and any first part ID is 4 or 104, the part-specific walk is used;
                // otherwise the shared walk is returned.
                if (Random.Range(0, 2) == 0)
                {
                    foreach (var partID in MonsterDataDynamic.Instance.dictFirstPartID.Values)
                    {
                        if (partID == 4 || partID == 104)
                        {
                            return "Walk_0004";
                        }
                    }
                }

                return "Walk_Utility";
            }
        }
        public static string Hungry { get { return "Hungry_Utility"; } }
        public static string Anger { get { return "Anger_Utility"; } }
        public static string Full { get { return "Full_Utility"; } }

        public static string Idle
        {
            get
            {

                if (Random.Range(0, 2) == 0)
                {
                    // Part IDs 0, 4 and 104 and any ID above 110 are left out. IDs 101 to 110 map
                    // to 1 to 10, so 107 gives "Idle_0007". Duplicates stay in the list and raise
                    // that ID's chance.
                    List<int> listPartID = new List<int>();
                    foreach (var partID in MonsterDataDynamic.Instance.dictFirstPartID.Values)
                    {
                        if (partID == 4 || partID == 104 || partID > 110 || partID == 0)
                        {
                            continue;
                        }
                        listPartID.Add(partID > 100 ? partID - 100 : partID);
                    }

                    // When no usable ID remains, or on the other 50%, the shared idle is returned.
                    if (listPartID.Count > 0)
                    {
                        var id = listPartID[Random.Range(0, listPartID.Count)];
                        return string.Format("Idle_{0:0000}", id);
                    }
                }
                return "Idle_Utility";
            }
        }
        public static string Feeling
        {
            get
            {
                // Builds a weighted list and picks one entry uniformly. The list is never empty,
                // because either Dismay or Happy is always added. For example, energy 95 of 100
                // and loyalty 50 give Full, Full, Happy, so Full comes up two times in three.
                var list = new List<string>();

                if (MonsterDataDynamic.Instance.monsterEnergy >= MonsterDataDynamic.Instance.MonsterMaxEnergy * 0.8f)
                {
                    list.Add(Full);
                }
                if (MonsterDataDynamic.Instance.monsterEnergy >= MonsterDataDynamic.Instance.MonsterMaxEnergy * 0.9f)
                {
                    list.Add(Full);
                }

                // Energy at or below 20% of the maximum adds three Hungry entries, which outweighs
                // the other moods.
                if (MonsterDataDynamic.Instance.monsterEnergy <= MonsterDataDynamic.Instance.MonsterMaxEnergy * 0.2f)
                {
                    list.Add(Hungry);
                    list.Add(Hungry);
                    list.Add(Hungry);
                }


                // Loyalty of 35 or less adds Dismay and Anger, and 15 or less adds a second Anger.
                if (MonsterDataDynamic.Instance.monsterLoyalty <= 35)
                {
                    list.Add(Dismay);
                    list.Add(Anger);

                    if (MonsterDataDynamic.Instance.monsterLoyalty <= 15)
                    {
                        list.Add(Anger);
                    }
                }
                else
                {
                    list.Add(Happy);
                }
                return list[Random.Range(0, list.Count)];
            }
        }

        public static string Eat { get { return "Eat_Utility"; } }

        public static string Dismay { get { return "Dismay_Utility"; } }

        public static string Happy { get { return "Happy_Utility"; } }

        public static string Dead { get { return "Dead2_Utility"; } }

        public static string Work_1 { get { return "Work1_Utility"; } }
        public static string Work_2 { get { return "Work2_Utility"; } }
        public static string Work_3 { get { return "Work3_Utility"; } }
        public static string Work_4 { get { return "Work4_Utility"; } }
        public static string Work_5 { get { return "Work5_Utility"; } }
        public static string Work_6 { get { return "Work6_Utility"; } }
        public static string Work_7 { get { return "Work7_Utility"; } }
        public static string Work_8 { get { return "Work8_Utility"; } }
        public static string Work_9 { get { return "Work9_Utility"; } }
        public static string Work_10 { get { return "Work10_Utility"; } }

        public static string Game_1 { get { return "Game1_Utility"; } }
        public static string Game_2 { get { return "Game2_Utility"; } }
        public static string Game_3 { get { return "Game3_Utility"; } }
        public static string Game_4 { get { return "Game4_Utility"; } }
        public static string Game_5 { get { return "Game5_Utility"; } }
        public static string Game_6 { get { return "Game6_Utility"; } }
        public static string Game_7 { get { return "Game7_Utility"; } }
        public static string Game_8 { get { return "Game8_Utility"; } }
        public static string Game_9 { get { return "Game9_Utility"; } }
        public static string Game_10 { get { return "Game10_Utility"; } }


    }
}
