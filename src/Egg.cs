/*
 * Runs the egg until it hatches. Start removes the egg at once if the monster already exists.
 * Otherwise it calls SettingCreateTime, puts a countdown on the main canvas and wires every
 * EggHitController child to OnHitEgg. The countdown is the saved monsterBeginTime minus now,
 * refreshed every second and on each tap, and each tap moves that time one second earlier. When
 * the countdown reaches zero or below, CheckEggLife creates the monster, spawns restart money with
 * the StartMoney bonus, plays the shell burst and removes the egg five seconds later.
 */
using System;
using UnityEngine;
using EvtaRio.Library;
using Pet.Data;
using Pet.Scene;
using Pet.State;
using Pet.Audio;
using Pet.Effect;

namespace Pet
{
    /// <summary>
    /// 蛋的主控制
    /// </summary>
    public class Egg : MonoBehaviour
    {
        public GameObject gobjNumberUI;
        public Transform transEggPosition;
        public EggEffectController eggEffectController;

        /// <summary>
        /// 計時器
        /// </summary>
        NumberUI numberUI;

        void Start()
        {
            if(MonsterDataDynamic.Instance.isCreated)
            {
                Remove();
                return;
            }

            MonsterDataDynamic.Instance.SettingCreateTime();

            //將倒數計時器加上主場景的MainCanvas上
            GameObject gobj = UnityEngine.Object.Instantiate(gobjNumberUI);
            gobj.transform.SetParent(GameStateService.MainCanvas.transform, false);

            RectTransform rectTransform = gobj.GetComponent<RectTransform>();
            Vector3 match = Camera.main.WorldToViewportPoint(transform.position);
            //主場景的MainCanvas的Y軸比較低，所以特別調整高一點
            match.y += 100f;
            rectTransform.anchoredPosition3D = match;
            //因為背景遊戲鏡頭的關係是以2D為主的標記點，所以需要設定在最上層
            rectTransform.SetAsFirstSibling();

            numberUI = gobj.GetComponent<NumberUI>();

            //讀檔，直接取得怪物出生時間
            long countdown = MonsterDataDynamic.Instance.monsterBeginTime - DateTime.Now.TotalSeconds();
            //若已經超過時間就不執行
            if (countdown > 0)
            {
                // If the time has already passed, nothing is shown here. The first repeating
                // Countdown, one second later, updates the display and hatches the egg.
                numberUI.Init(countdown);
            }

            EggHitController[] eggHitControllers = GetComponentsInChildren<EggHitController>();
            foreach (EggHitController eggHitController in eggHitControllers)
            {
                eggHitController.onHit = OnHitEgg;
            }

            // Ticks start after one second and repeat every second until CancelInvoke in
            // CheckEggLife.
            InvokeRepeating("Countdown", 1f, 1f);
        }

        void OnHitEgg()
        {
            AudioService.PlaySound(AudioLoader.AudioName.Egg_Hit);

            //每次敲擊都將生成時間往前一秒
            MonsterDataDynamic.Instance.SetCreateTime(MonsterDataDynamic.Instance.monsterBeginTime - 1L);
            //每次點擊都更新計時器
            Countdown();
        }

        void Countdown()
        {
            // CheckEggLife reads numberUI.number, so the hatch check rests on the value shown
            // here.
            numberUI.Init(MonsterDataDynamic.Instance.monsterBeginTime - DateTime.Now.TotalSeconds());
            CheckEggLife();
        }

        void CheckEggLife()
        {
            //計算時間小於等於0，則做生成怪物步驟
            if (numberUI.number <= 0)
            {
                AudioService.PlaySound(AudioLoader.AudioName.Egg_Break);

                MonsterDataDynamic.Instance.SetCreatedState(true);
                MonsterDataDynamic.Instance.CreateMonster();
                MonsterLoader.Instance.OnCreateAndRemoveOldMonster();

                EffectLoader.Instance.CreateMoney(transform.position, () =>
                {
                    // With a config value of 100 and a 0.2 StartMoney bonus, the total is 100 +
                    // (int)20 = 120. The cast drops any fractional part of the bonus.
                    int get = EvtaRio.Library.StaticBase<string, ConfigData, ConfigDataManager>.Instance.Find("Restart_Money_Amount").Value.ToInt();
                    // 加上技能對起始金額的加成
                    float playerGain = EvtaRio.Library.StaticBase<int, SkillListData, SkillListDataManager>.Instance.GetStartMoney();
                    get += (int)(get * playerGain);
                    PlayerDataDynamic.Instance.IncreaseMoney(get);

                    AudioService.PlaySound(AudioLoader.AudioName.Get_Gold);
                });

                // Stops the repeating Countdown so the timer cannot run CheckEggLife again.
                CancelInvoke();

                eggEffectController.PlayEndEffect(transEggPosition.position);
                Destroy(transEggPosition.gameObject);
                Destroy(numberUI.gameObject);
                // Only the egg model and the countdown go now; this object lasts five more
                // seconds.
                Invoke("Remove", 5f);
            }
        }

        /// <summary>
        /// 刪除自己
        /// </summary>
        void Remove()
        {
            Destroy(this.gameObject);
        }
    }
}
