/*
 * Holds the player's money, pending reward, FB count, tutorial flags, ad purchase state and skill
 * levels, and persists each value through the DynamicBase storage calls. The constructor loads
 * everything and moves any pending reward into money. Money and skill changes raise events through
 * EventCenter. Setting a part-lock skill also locks that body part on MonsterDataDynamic.Instance,
 * so that instance must already exist.
 */
using System;
using System.Collections.Generic;

using EvtaRio.Library;
using Pet.Event;

namespace Pet.Data {
    
    public class PlayerDataDynamic : DynamicBase {

        public static PlayerDataDynamic Instance;

        /// <summary>
        /// SetSkill treats every member from DontChange_Hat onward as a part lock, so any other
        /// member must be placed before DontChange_Hat. Stored levels are keyed by member name, so
        /// renaming a member loses its saved level.
        /// </summary>
        public enum SkillItemType {
            Income,
            CostDownM,
            DownAge,
            StartMoney,
            UpAge,
            UpEnergy,
            DontChange_Hat,
            DontChange_Head,
            DontChange_Face,
            DontChange_Body,
            DontChange_Back,
            DontChange_Arm,
            DontChange_Hand,
            DontChange_InHand,
            DontChange_Leg,
            DontChange_Foot,
        }

        private const string MONEY_KEY      = "MONEY_KEY";
        private const string SKILL_KEY      = "SKILL_KEY";
        private const string FB_KEY         = "FB_KEY";
        private const string REWARD_KEY     = "REWARD_KEY";
        private const string TEACH_EGG      = "TEACH_EGG";
        private const string TEACH_DRAG     = "TEACH_DRAG";
        private const string TEACH_GAME     = "TEACH_GAME";
        private const string TEACH_WORK     = "TEACH_WORK";
        private const string IS_BUY_AD      = "IS_BUY_AD";

        public int money;
        public int reward;
        public int fb;
        public bool teachEgg;
        public bool teachDrag;
        public bool teachGame;
        public bool teachWork;
        public bool isBuyAD;
        public Dictionary<SkillItemType, int> dictSkills;

        public PlayerDataDynamic() {
            money       = GetInt(MONEY_KEY, ConfigDataManager.Instance.Find("Start_Money_Amount").Value.ToInt());
            reward      = GetInt(REWARD_KEY, 0);
            fb          = GetInt(FB_KEY, 0);
            teachEgg    = GetBool(TEACH_EGG, false);
            teachDrag   = GetBool(TEACH_DRAG, false);
            teachGame   = GetBool(TEACH_GAME, false);
            teachWork   = GetBool(TEACH_WORK, false);
            isBuyAD     = GetBool(IS_BUY_AD, false);

            dictSkills  = new Dictionary<SkillItemType, int>();
            
            foreach(SkillItemType skillItem in System.Enum.GetValues(typeof(SkillItemType))) {
                // One storage key per member, formed from SKILL_KEY and the member name, for
                // example "SKILL_KEYUpAge". A missing key means level 0.
                dictSkills.Add(skillItem, GetInt(SKILL_KEY + skillItem, 0));
            }

            // A pending reward is added to money, and SetMoney raises ChangedMoney. Without a
            // reward the event is raised directly, so listeners get the balance at startup either
            // way.
            if (reward > 0) {
                IncreaseMoney(reward);
                SetReward(0);
            } else {
                NotifyChangedMoney();    
            }
            
        }

        public static void Init() {
            Instance = new PlayerDataDynamic();
        }

        /// <summary>
        /// Raises ChangedMoney on every call, even when the value is unchanged.
        /// </summary>
        public void SetMoney(int money) {
            this.money = money;
            SetInt(MONEY_KEY, this.money);
            NotifyChangedMoney();
        }

        /// <summary>
        /// The new level is stored and SkillUpgrade is raised before any part lock is applied.
        /// </summary>
        public void SetSkill(SkillItemType skillItem, int level) {
            dictSkills[skillItem] = level;
            SetInt(SKILL_KEY+skillItem, level);
            NotifyUpgradeSkill(skillItem);

            // A lock is applied at level 1 or higher. Lowering the level back to 0 here does not
            // unlock the part.
            if (skillItem >= SkillItemType.DontChange_Hat && level >= 1) {
                MonsterDataDynamic.Instance.LockPart(skillItem);
            }
        }

        public void SetFB(int amount) {
            fb = amount;
            SetInt(FB_KEY, fb);
        }

        public void SetReward(int reward) {
            this.reward = reward;
            SetInt(REWARD_KEY, this.reward);
        }

        public void SetTeachEgg(bool isTaught) {
            teachEgg = isTaught;
            SetBool(TEACH_EGG, teachEgg);
        }

        public void SetTeachDrag(bool isTaught) {
            teachDrag = isTaught;
            SetBool(TEACH_DRAG, teachDrag);
        }

        public void SetTeachGame(bool isTaught) {
            teachGame = isTaught;
            SetBool(TEACH_GAME, teachGame);
        }

        public void SetTeachWork(bool isTaught) {
            teachWork = isTaught;
            SetBool(TEACH_WORK, teachWork);
        }

        public void SetBuyADState(bool state) {
            isBuyAD = state;
            SetBool(IS_BUY_AD, isBuyAD);
        }

        public void IncreaseMoney(int money) {
            SetMoney(this.money + money);
        }
        
        /// <summary>
        /// Subtracts with no lower bound, so callers must check the balance first.
        /// </summary>
        public void DeductMoney(int money) {
            SetMoney(this.money - money);
        }

        public void IncreaseReward(int reward) {
            SetReward(this.reward + reward);
        }

        public void DeductReward(int reward) {
            SetReward(this.reward - reward);
        }

        /// <summary>
        /// Adds to the current level, so a negative Level lowers the skill.
        /// </summary>
        public void IncreaseSkill(SkillItemType skillItem, int Level) {
            SetSkill(skillItem, dictSkills[skillItem] + Level);
        }

        public void IncreaseFB(int amount) {
            SetFB(fb + 1);
        }

        /// <summary>
        /// Clears only part-lock skills and the FB count; money, rewards, other skills and tutorial
        /// flags are kept.
        /// </summary>
        public void Reset() {
            SetInt(SKILL_KEY + SkillItemType.DontChange_Arm, 0);
            SetInt(SKILL_KEY + SkillItemType.DontChange_Back, 0);
            SetInt(SKILL_KEY + SkillItemType.DontChange_Body, 0);
            SetInt(SKILL_KEY + SkillItemType.DontChange_Face, 0);
            SetInt(SKILL_KEY + SkillItemType.DontChange_Foot, 0);
            SetInt(SKILL_KEY + SkillItemType.DontChange_Hand, 0);
            SetInt(SKILL_KEY + SkillItemType.DontChange_Hat, 0);
            SetInt(SKILL_KEY + SkillItemType.DontChange_Head, 0);
            SetInt(SKILL_KEY + SkillItemType.DontChange_InHand, 0);
            SetInt(SKILL_KEY + SkillItemType.DontChange_Leg, 0);
            // SetInt above changes only storage, so the in-memory levels are reset separately. No
            // SkillUpgrade event is raised for these resets.
            dictSkills[SkillItemType.DontChange_Arm] = 0;
            dictSkills[SkillItemType.DontChange_Back] = 0;
            dictSkills[SkillItemType.DontChange_Body] = 0;
            dictSkills[SkillItemType.DontChange_Face] = 0;
            dictSkills[SkillItemType.DontChange_Foot] = 0;
            dictSkills[SkillItemType.DontChange_Hand] = 0;
            dictSkills[SkillItemType.DontChange_Hat] = 0;
            dictSkills[SkillItemType.DontChange_Head] = 0;
            dictSkills[SkillItemType.DontChange_InHand] = 0;
            dictSkills[SkillItemType.DontChange_Leg] = 0;

            SetFB(0);
        }

        private void NotifyChangedMoney() {
            EventCenter<PetEvent.EventType, object>.Notify(PetEvent.EventType.ChangedMoney, money);
        }

        private void NotifyUpgradeSkill(SkillItemType skillItem) {
            EventCenter<PetEvent.EventType, object>.Notify(PetEvent.EventType.SkillUpgrade, skillItem);
        }
    }
}
