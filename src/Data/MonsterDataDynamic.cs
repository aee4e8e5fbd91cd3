/*
 * Tracks one pet's life, energy, loyalty, colour, ad timer and body parts, and keeps each value in
 * persistent storage through the DynamicBase getters and setters. Age is computed from a stored
 * start time scaled by the Time_Scale config value. Pausing and resuming the game shift that start
 * time, so the pet does not age while the game is paused. Each body part category keeps one
 * counter per catalogue entry. The highest counter that meets its entry's TargetAmount chooses the
 * prefab shown, and UpdatePartAndCountFirst raises MonsterPartChanged when any chosen prefab
 * differs.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;

using EvtaRio.Library;
using Pet.Event;

namespace Pet.Data {

    public class MonsterDataDynamic : DynamicBase {

        public static MonsterDataDynamic Instance;
        
        /// <summary>
        /// Seconds in one day; MonsterNowAge divides scaled seconds by this to get whole days.
        /// </summary>
        private const int DAY                   = 86400;
        /// <summary>
        /// Storage keys for the persisted values. Reset deletes all of these except TEMP_TIME and
        /// AD_TIME.
        /// </summary>
        private const string MONSTER_IS_CREATED = "MONSTER_IS_CREATED";
        private const string MONSTER_CREATE_TIME= "MONSTER_CREATE_TIME";
        private const string MONSTER_MAX_LIFE   = "MONSTER_MAX_LIFE";
        private const string MONSTER_ENERGY     = "MONSTER_ENERGY";
        private const string MONSTER_LOYALTY    = "MONSTER_LOYALTY";
        private const string MONSTER_COLOR      = "MONSTER_COLOR";
        private const string TEMP_TIME          = "TEMP_TIME";
        private const string AD_TIME            = "AD_TIME";

        public bool                     isCreated;
        public long                     monsterBeginTime;
        public int                      monsterMaxLife;
        public int                      monsterEnergy;
        public int                      monsterLoyalty;
        public Color                    monsterColor;
        public Dictionary<Part.PartNames, int>      dictFirstPartID;
        
        /// <summary>
        /// Part counters keyed by their storage key, for example "&lt;partKey&gt;_0007" for entry
        /// ID 7. CreatePartData adds the keys and UpdatePartData expects them to be present
        /// already.
        /// </summary>
        private Dictionary<string, int>             dictPartTargetAmount;
        /// <summary>
        /// Prefab loaded for each category's current winning entry.
        /// </summary>
        private Dictionary<Part.PartNames, GameObject> dictFirstPart;
        /// <summary>
        /// Storage key of each category's winning counter. LockPart writes under this key.
        /// </summary>
        private Dictionary<Part.PartNames, string>  dictFirstPartKey;
        /// <summary>
        /// Prefab paths from the last pick. UpdatePartAndCountFirst compares them with dictNewPart
        /// to decide whether to raise MonsterPartChanged.
        /// </summary>
        private Dictionary<Part.PartNames, string>  dictCurrentPart;
        private Dictionary<Part.PartNames, string>  dictNewPart;

        /// <summary>
        /// Multiplier that turns real seconds into game seconds in MonsterNowAge and IncreaseAge.
        /// </summary>
        private float                   timeScale;
        /// <summary>
        /// Moment of the last pause, in seconds. ResumeLife measures the paused time from this
        /// value.
        /// </summary>
        private long                    nowTime;
        private long                    adTiem;

        public MonsterDataDynamic() {
            dictPartTargetAmount    = new Dictionary<string, int>();
            dictFirstPartID         = new Dictionary<Part.PartNames, int>();
            dictFirstPart           = new Dictionary<Part.PartNames, GameObject>();
            dictNewPart             = new Dictionary<Part.PartNames, string>();
            dictCurrentPart         = new Dictionary<Part.PartNames, string>();
            dictFirstPartKey        = new Dictionary<Part.PartNames, string>();

            // Every stored value is loaded before the pet is resumed, because ResumeLife shifts
            // both the start time and adTiem.
            timeScale       = ConfigDataManager.Instance.Find("Time_Scale").Value.ToFloat();

            isCreated       = GetBool(MONSTER_IS_CREATED, false);
            monsterMaxLife  = GetInt(MONSTER_MAX_LIFE, 0);
            monsterEnergy   = GetInt(MONSTER_ENERGY, ConfigDataManager.Instance.Find("Start_Monster_Energy").Value.ToInt());
            monsterLoyalty  = GetInt(MONSTER_LOYALTY, ConfigDataManager.Instance.Find("Start_Monster_Loyalty").Value.ToInt());
            monsterColor    = GetColor(MONSTER_COLOR, new Color());
            adTiem          = GetLong(AD_TIME, System.DateTime.Now.TotalSeconds());

            if (isCreated) {
                LoadMonsterPart();
                // When no pause time was saved, the default is "now", so ResumeLife shifts by
                // roughly zero.
                nowTime = GetLong(TEMP_TIME, System.DateTime.Now.TotalSeconds());
                ResumeLife();
            }

            // Caps a stored life that exceeds the config maximum. With a cap of 30 and a stored
            // life of 40, age 20 gives 30 and age 35 gives 38, so a pet already past the cap is
            // not killed outright.
            int maxLife     = ConfigDataManager.Instance.Find("Monster_Max_Life").Value.ToInt();
            if (monsterMaxLife > maxLife) {
                if (MonsterNowAge > maxLife) {
                    monsterMaxLife = MonsterNowAge + 3;   
                } else {
                    monsterMaxLife = maxLife;
                }
            }

            // A negative age with isCreated set means the start time lies in the future. The
            // dictionaries are rebuilt first because LoadMonsterPart uses Add, and Add would throw
            // on the keys it already added above.
            if (MonsterNowAge < 0 && isCreated) {
                dictPartTargetAmount    = new Dictionary<string, int>();
                dictFirstPartID         = new Dictionary<Part.PartNames, int>();
                dictFirstPart           = new Dictionary<Part.PartNames, GameObject>();
                dictNewPart             = new Dictionary<Part.PartNames, string>();
                dictCurrentPart         = new Dictionary<Part.PartNames, string>();
                dictFirstPartKey        = new Dictionary<Part.PartNames, string>();
                
                CreateMonster();
            }
        }

        /// <summary>
        /// Whole game days since monsterBeginTime, floored. With timeScale 24, 3600 real seconds
        /// become 86400 game seconds, which is age 1. While the start time is still in the future
        /// the result is negative, for example -1.
        /// </summary>
        public int MonsterNowAge {
            get {
                float sec = System.DateTime.Now.TotalSeconds() - monsterBeginTime;
                sec *= timeScale;
                return (int)Math.Floor((sec / DAY));
            }
        }

        /// <summary>
        /// Grows with age. With a base of 100, an Energy_Scale of 0.5 and age 5, the result is 100
        /// + floor(2.5) = 102.
        /// </summary>
        public int MonsterMaxEnergy {
            get {
                int baseEnergy = ConfigDataManager.Instance.Find("Start_Monster_Energy").Value.ToInt();
                // The config value is read as a float, so a fractional energy scale such as 0.5
                // still counts.
                float scale = ConfigDataManager.Instance.Find("Energy_Scale").Value.ToFloat();
                return baseEnergy + (int)Math.Floor(MonsterNowAge * scale);
            }
        }

        /// <summary>
        /// Lifespan adjusted by skill multipliers, each truncated to an int. With a max life of 20,
        /// an up value of 0.1 and a down value of 0.05, the pet dies once its age exceeds 20 + 2 -
        /// 1 = 21.
        /// </summary>
        public bool IsDead {
            get {
                int upType = (int)(monsterMaxLife * SkillListDataManager.Instance.GetUpAge());
                int downType = (int)(monsterMaxLife * SkillListDataManager.Instance.GetDownAge());
                return MonsterNowAge > (monsterMaxLife + upType) - downType;
            }
        }

        /// <summary>
        /// True once at least 600 real seconds have passed since adTiem and ads have not been
        /// bought. ResumeLife pushes adTiem forward by any paused time.
        /// </summary>
        public bool IsADTime {
            get {
                float sec = System.DateTime.Now.TotalSeconds() - adTiem;
                return sec >= 600.0f && !PlayerDataDynamic.Instance.isBuyAD;
            }
        }

        /// <summary>
        /// Replaces the shared instance with a fresh one, reading every value from storage again.
        /// </summary>
        public static void Init() {
            Instance = new MonsterDataDynamic();
        }

        /// <summary>
        /// Pair this with ResumeLife. The pause moment is also stored so that the constructor can
        /// resume after a restart.
        /// </summary>
        public void PauseLife() {
            nowTime = System.DateTime.Now.TotalSeconds();
            SetLong(TEMP_TIME, nowTime);
        }

        /// <summary>
        /// Moves the start time and ad time forward by the time spent paused. Paused at 1000 and
        /// resumed at 1600, both move by 600, so age does not advance. This depends on nowTime
        /// having been set by PauseLife or the constructor.
        /// </summary>
        public void ResumeLife() {
            SetCreateTime(monsterBeginTime + (System.DateTime.Now.TotalSeconds() - nowTime));
            SetADTime(adTiem + (System.DateTime.Now.TotalSeconds() - nowTime));
        }

        /// <summary>
        /// Sets only the field and persists nothing. Without a stored time, the start is "now" plus
        /// a config value, which makes MonsterNowAge negative until that moment passes.
        /// </summary>
        public void SettingCreateTime() {
            long hatchtime = ConfigDataManager.Instance.Find("The_Egg_Hit_Amount").Value.ToLong();
            monsterBeginTime = GetLong(MONSTER_CREATE_TIME, System.DateTime.Now.TotalSeconds() + hatchtime);
        }

        /// <summary>
        /// The event fires before the field changes, so a listener that reads isCreated during the
        /// notification still sees the old value.
        /// </summary>
        public void SetCreatedState(bool isCreated) {
            if (isCreated) {
                EventCenter<PetEvent.EventType, object>.Notify(PetEvent.EventType.CreateMonster, null);
            }
            this.isCreated = isCreated;
            SetBool(MONSTER_IS_CREATED, this.isCreated);
        }

        public void SetCreateTime(long seconds) {
            monsterBeginTime = seconds;
            SetLong(MONSTER_CREATE_TIME, seconds);
        }

        public void SetMonsterMaxLife(int life) {
            monsterMaxLife = life;
            SetInt(MONSTER_MAX_LIFE, monsterMaxLife);
        }

        public void SetMonsterEnergy(int energy) {
            // The lower bound is the higher of -MonsterMaxEnergy and Min_Energy. With a max of 100
            // and Min_Energy -50 the range starts at -50, and with Min_Energy -200 it starts at
            // -100. The upper bound adds the skill bonus.
            int min = Mathf.Max(-MonsterMaxEnergy, ConfigDataManager.Instance.Find("Min_Energy").Value.ToInt());
            int max = MonsterMaxEnergy + SkillListDataManager.Instance.GetUpEnergy();
            energy = Mathf.Clamp(energy, min, max);
            monsterEnergy = energy;
            SetInt(MONSTER_ENERGY, monsterEnergy);
        }

        public void SetMonsterLoyalty(int loyalty) {
            loyalty = Mathf.Clamp(loyalty, 0, 100);
            monsterLoyalty = loyalty;
            SetInt(MONSTER_LOYALTY, monsterLoyalty);
        }

        public void SetMonsterColor(Color color) {
            monsterColor = color;
            SetColor(MONSTER_COLOR, monsterColor);
        }

        public void SetADTime(long time) {
            adTiem = time;
            SetLong(AD_TIME, adTiem);
        }

        /// <summary>
        /// Moves the start time back by seconds / timeScale real seconds, so age grows by `seconds`
        /// game seconds. With timeScale 24, 86400 moves the start time back 3600 and adds one day.
        /// </summary>
        public void IncreaseAge(long seconds) {
            SetCreateTime(monsterBeginTime - (long)(seconds/timeScale));
        }

        /// <summary>
        /// Positive days do nothing once life is at or above the config cap. Otherwise life is
        /// raised and clamped, so with a cap of 30 and a life of 28, +5 gives 30. Negative days
        /// lower life even when it is above the cap.
        /// </summary>
        public void IncreaseLife(int day) {
            int life = monsterMaxLife;
            int maxLife = ConfigDataManager.Instance.Find("Monster_Max_Life").Value.ToInt();
            if (life >= maxLife && day > 0) {
                return;
            }

            life += day;

            if (life >= maxLife) {
                life = maxLife;
            }
            
            SetMonsterMaxLife(life);
        }

        public void IncreaseEnergy(int energy) {
            SetMonsterEnergy(monsterEnergy + energy);
        }

        public void DeductEnergy(int energy) {
            SetMonsterEnergy(monsterEnergy - energy);
        }
        
        public void IncreaseLoyalty(int loyalty) {
            SetMonsterLoyalty(monsterLoyalty + loyalty);
        }

        /// <summary>
        /// Both lookups throw KeyNotFoundException until LoadMonsterPart has filled the
        /// dictionaries.
        /// </summary>
        public int GetPartID(Part.PartNames partName) {
            return dictFirstPartID[partName];
        }

        public GameObject GetFirstPart(Part.PartNames partName) {
            return dictFirstPart[partName];
        }

        /// <summary>
        /// Reflection finds the public instance field named "&lt;type&gt;_&lt;id&gt;" on
        /// PartListData. For example, type "X" and id 3 read field X_3. That field's value on each
        /// catalogue entry is added to the entry's counter in every category.
        /// </summary>
        public void UpdatePartAndCountFirst(string type, int id) {
            FieldInfo field = typeof(PartListData).GetField($"{type}_{id}",BindingFlags.Instance|BindingFlags.Public);
            
            dictFirstPart[Part.PartNames.Arm]   = UpdatePartData(PartArmListDataManager.Instance.partKey, PartArmListDataManager.Instance.ToArray(), field, Part.PartNames.Arm);
            dictFirstPart[Part.PartNames.Back]  = UpdatePartData(PartBackListDataManager.Instance.partKey, PartBackListDataManager.Instance.ToArray(), field, Part.PartNames.Back);
            dictFirstPart[Part.PartNames.Body]  = UpdatePartData(PartBodyListDataManager.Instance.partKey, PartBodyListDataManager.Instance.ToArray(), field, Part.PartNames.Body);
            dictFirstPart[Part.PartNames.Face]  = UpdatePartData(PartFaceListDataManager.Instance.partKey, PartFaceListDataManager.Instance.ToArray(), field, Part.PartNames.Face);
            dictFirstPart[Part.PartNames.Foot]  = UpdatePartData(PartFootListDataManager.Instance.partKey, PartFootListDataManager.Instance.ToArray(), field, Part.PartNames.Foot);
            dictFirstPart[Part.PartNames.Hand]  = UpdatePartData(PartHandListDataManager.Instance.partKey, PartHandListDataManager.Instance.ToArray(), field, Part.PartNames.Hand);
            dictFirstPart[Part.PartNames.Hat]   = UpdatePartData(PartHatListDataManager.Instance.partKey, PartHatListDataManager.Instance.ToArray(), field, Part.PartNames.Hat);
            dictFirstPart[Part.PartNames.Head]  = UpdatePartData(PartHeadListDataManager.Instance.partKey, PartHeadListDataManager.Instance.ToArray(), field, Part.PartNames.Head);
            dictFirstPart[Part.PartNames.InHand]= UpdatePartData(PartInHandListDataManager.Instance.partKey, PartInHandListDataManager.Instance.ToArray(), field, Part.PartNames.InHand);
            dictFirstPart[Part.PartNames.Leg]   = UpdatePartData(PartLegListDataManager.Instance.partKey, PartLegListDataManager.Instance.ToArray(), field, Part.PartNames.Leg);

            bool isChanged = false;
            // A category counts as changed if its new path is missing from, or differs from, the
            // previous pick.
            foreach(Part.PartNames partName in dictNewPart.Keys) {
                if (!dictCurrentPart.ContainsKey(partName) || dictCurrentPart[partName] != dictNewPart[partName]) {
                    isChanged = true;
                }
            }
            
            // The previous-pick map becomes the new one, and a fresh map is made so that the next
            // UpdatePartData calls can Add without duplicate keys.
            dictCurrentPart.Clear();
            dictCurrentPart = dictNewPart;
            dictNewPart = new Dictionary<Part.PartNames, string>();

            if (isChanged) {
                EventCenter<PetEvent.EventType, object>.Notify(PetEvent.EventType.MonsterPartChanged, null);
            }
        }

        /// <summary>
        /// Random.Range with ints excludes its upper bound, hence the +1. A range of 20 to 30 gives
        /// lives from 20 through 30.
        /// </summary>
        public void CreateMonster() {
            int min = ConfigDataManager.Instance.Find("Monster_Life_Min_Range").Value.ToInt();
            int max = ConfigDataManager.Instance.Find("Monster_Life_Max_Range").Value.ToInt()+1;
            int life = UnityEngine.Random.Range(min, max);

            // The start time is written before LoadMonsterPart, which reads it back from storage.
            SetCreateTime(System.DateTime.Now.TotalSeconds());
            SetMonsterMaxLife(life);
            LoadMonsterPart();
        }

        /// <summary>
        /// Fills the part dictionaries with Add, so they must be empty beforehand. A second call on
        /// the same object throws ArgumentException.
        /// </summary>
        public void LoadMonsterPart() {
            monsterBeginTime = GetLong(MONSTER_CREATE_TIME, 0L);

            // Every category starts at ID 0. CreatePartData overwrites this only when an entry
            // qualifies.
            dictFirstPartID.Add(Part.PartNames.Arm, 0);
            dictFirstPartID.Add(Part.PartNames.Back, 0);
            dictFirstPartID.Add(Part.PartNames.Body, 0);
            dictFirstPartID.Add(Part.PartNames.Face, 0);
            dictFirstPartID.Add(Part.PartNames.Foot, 0);
            dictFirstPartID.Add(Part.PartNames.Hand, 0);
            dictFirstPartID.Add(Part.PartNames.Hat, 0);
            dictFirstPartID.Add(Part.PartNames.Head, 0);
            dictFirstPartID.Add(Part.PartNames.InHand, 0);
            dictFirstPartID.Add(Part.PartNames.Leg, 0);

            // Keys stay empty until CreatePartData picks a winning counter; LockPart writes under
            // the key of the current part.
            dictFirstPartKey.Add(Part.PartNames.Arm, string.Empty);
            dictFirstPartKey.Add(Part.PartNames.Back, string.Empty);
            dictFirstPartKey.Add(Part.PartNames.Body, string.Empty);
            dictFirstPartKey.Add(Part.PartNames.Face, string.Empty);
            dictFirstPartKey.Add(Part.PartNames.Foot, string.Empty);
            dictFirstPartKey.Add(Part.PartNames.Hand, string.Empty);
            dictFirstPartKey.Add(Part.PartNames.Hat, string.Empty);
            dictFirstPartKey.Add(Part.PartNames.Head, string.Empty);
            dictFirstPartKey.Add(Part.PartNames.InHand, string.Empty);
            dictFirstPartKey.Add(Part.PartNames.Leg, string.Empty);

            // Each call also registers the category's counters in dictPartTargetAmount and records
            // the path in dictCurrentPart.
            dictFirstPart.Add(Part.PartNames.Arm, CreatePartData(PartArmListDataManager.Instance.partKey, PartArmListDataManager.Instance.ToArray(), Part.PartNames.Arm));
            dictFirstPart.Add(Part.PartNames.Back, CreatePartData(PartBackListDataManager.Instance.partKey, PartBackListDataManager.Instance.ToArray(), Part.PartNames.Back));
            dictFirstPart.Add(Part.PartNames.Body, CreatePartData(PartBodyListDataManager.Instance.partKey, PartBodyListDataManager.Instance.ToArray(), Part.PartNames.Body));
            dictFirstPart.Add(Part.PartNames.Face, CreatePartData(PartFaceListDataManager.Instance.partKey, PartFaceListDataManager.Instance.ToArray(), Part.PartNames.Face));
            dictFirstPart.Add(Part.PartNames.Foot, CreatePartData(PartFootListDataManager.Instance.partKey, PartFootListDataManager.Instance.ToArray(), Part.PartNames.Foot));
            dictFirstPart.Add(Part.PartNames.Hand, CreatePartData(PartHandListDataManager.Instance.partKey, PartHandListDataManager.Instance.ToArray(), Part.PartNames.Hand));
            dictFirstPart.Add(Part.PartNames.Hat, CreatePartData(PartHatListDataManager.Instance.partKey, PartHatListDataManager.Instance.ToArray(), Part.PartNames.Hat));
            dictFirstPart.Add(Part.PartNames.Head, CreatePartData(PartHeadListDataManager.Instance.partKey, PartHeadListDataManager.Instance.ToArray(), Part.PartNames.Head));
            dictFirstPart.Add(Part.PartNames.InHand, CreatePartData(PartInHandListDataManager.Instance.partKey, PartInHandListDataManager.Instance.ToArray(), Part.PartNames.InHand));
            dictFirstPart.Add(Part.PartNames.Leg, CreatePartData(PartLegListDataManager.Instance.partKey, PartLegListDataManager.Instance.ToArray(), Part.PartNames.Leg));
        }

        /// <summary>
        /// Sets the current winner's counter to 10000000 in storage and in memory. Another entry
        /// must then exceed that count to take over, and the lock survives a reload.
        /// </summary>
        public void LockPart(PlayerDataDynamic.SkillItemType skillItem) {
            switch(skillItem) {
                case PlayerDataDynamic.SkillItemType.DontChange_Arm:
                    SetInt(dictFirstPartKey[Part.PartNames.Arm], 10000000);
                    dictPartTargetAmount[dictFirstPartKey[Part.PartNames.Arm]] = 10000000;
                    break;
                case PlayerDataDynamic.SkillItemType.DontChange_Back:
                    SetInt(dictFirstPartKey[Part.PartNames.Back], 10000000);
                    dictPartTargetAmount[dictFirstPartKey[Part.PartNames.Back]] = 10000000;
                    break;
                case PlayerDataDynamic.SkillItemType.DontChange_Body:
                    SetInt(dictFirstPartKey[Part.PartNames.Body], 10000000);
                    dictPartTargetAmount[dictFirstPartKey[Part.PartNames.Body]] = 10000000;
                    break;
                case PlayerDataDynamic.SkillItemType.DontChange_Face:
                    SetInt(dictFirstPartKey[Part.PartNames.Face], 10000000);
                    dictPartTargetAmount[dictFirstPartKey[Part.PartNames.Face]] = 10000000;
                    break;
                case PlayerDataDynamic.SkillItemType.DontChange_Foot:
                    SetInt(dictFirstPartKey[Part.PartNames.Foot], 10000000);
                    dictPartTargetAmount[dictFirstPartKey[Part.PartNames.Foot]] = 10000000;
                    break;
                case PlayerDataDynamic.SkillItemType.DontChange_Hand:
                    SetInt(dictFirstPartKey[Part.PartNames.Hand], 10000000);
                    dictPartTargetAmount[dictFirstPartKey[Part.PartNames.Hand]] = 10000000;
                    break;
                case PlayerDataDynamic.SkillItemType.DontChange_Hat:
                    SetInt(dictFirstPartKey[Part.PartNames.Hat], 10000000);
                    dictPartTargetAmount[dictFirstPartKey[Part.PartNames.Hat]] = 10000000;
                    break;
                case PlayerDataDynamic.SkillItemType.DontChange_Head:
                    SetInt(dictFirstPartKey[Part.PartNames.Head], 10000000);
                    dictPartTargetAmount[dictFirstPartKey[Part.PartNames.Head]] = 10000000;
                    break;
                case PlayerDataDynamic.SkillItemType.DontChange_InHand:
                    SetInt(dictFirstPartKey[Part.PartNames.InHand], 10000000);
                    dictPartTargetAmount[dictFirstPartKey[Part.PartNames.InHand]] = 10000000;
                    break;
                case PlayerDataDynamic.SkillItemType.DontChange_Leg:
                    SetInt(dictFirstPartKey[Part.PartNames.Leg], 10000000);
                    dictPartTargetAmount[dictFirstPartKey[Part.PartNames.Leg]] = 10000000;
                    break;
            }
        }

        /// <summary>
        /// Every counter key known to this object is deleted too. Init then installs a new
        /// instance, so callers holding the old reference must re-read Instance.
        /// </summary>
        public void Reset() {
            DeleteKey(MONSTER_IS_CREATED);
            DeleteKey(MONSTER_CREATE_TIME);
            DeleteKey(MONSTER_MAX_LIFE);
            DeleteKey(MONSTER_ENERGY);
            DeleteKey(MONSTER_LOYALTY);
            DeleteColorKey(MONSTER_COLOR);

            foreach(string key in dictPartTargetAmount.Keys) {
                DeleteKey(key);
            }

            Init();
        }

        /// <summary>
        /// Picks the entry whose stored counter meets its TargetAmount and is the largest. Because
        /// the comparison is &gt;=, a tie goes to the later entry. If no entry qualifies, maxID
        /// stays -1 and dictFirstPartID keeps its earlier value.
        /// </summary>
        private GameObject CreatePartData(string partKey, PartListData[] datas, Part.PartNames partName) {
            int maxCount = -1;
            int maxID = -1;
            foreach(PartListData data in datas) {
                // The ID is zero-padded to four digits, so ID 7 becomes "_0007". The same format
                // is used in the prefab path.
                string key = $"{partKey}_{data.ID:0000}";
                dictPartTargetAmount.Add(key, GetInt(key, 0));
                int rate = dictPartTargetAmount[key];
                if (rate >= data.TargetAmount && rate >= maxCount) {
                    maxCount = rate;
                    maxID = data.ID;
                    dictFirstPartID[partName] = maxID;
                    dictFirstPartKey[partName] = key;
                }
            }

            string partPath = $"Prefabs/Parts/Pet_{maxID:0000}/Part_{partName.ToString()}_Pet_{maxID:0000}_Front";
            dictCurrentPart.Add(partName, partPath);

            return Resources.Load<GameObject>(partPath);
        }

        /// <summary>
        /// Same selection as CreatePartData, but each counter is first raised and persisted. The +=
        /// requires the key to exist already, so LoadMonsterPart must have run first.
        /// </summary>
        private GameObject UpdatePartData(string partKey, PartListData[] datas, FieldInfo fieldInfo, Part.PartNames partName) {
            int maxCount = -1;
            int maxID = -1;
            foreach(PartListData data in datas) {
                string key = $"{partKey}_{data.ID:0000}";
                // The field value is converted through its string form, so the field may be any
                // type whose ToString parses as an int.
                dictPartTargetAmount[key] += fieldInfo.GetValue(data).ToString().ToInt();
                int rate = dictPartTargetAmount[key];
                SetInt(key, rate);
                if (rate >= data.TargetAmount && rate >= maxCount) {
                    maxCount = rate;
                    maxID = data.ID;
                    dictFirstPartID[partName] = maxID;
                    dictFirstPartKey[partName] = key;
                }
            }

            string partPath = $"Prefabs/Parts/Pet_{maxID:0000}/Part_{partName}_Pet_{maxID:0000}_Front";
            dictNewPart.Add(partName, partPath);
            
            return Resources.Load<GameObject>(partPath);
        }
    }
}
