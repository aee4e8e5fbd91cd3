/*
 * Scene singleton that spawns effect prefabs from Resources/Prefabs/Effect/. A duplicate loader
 * destroys its own GameObject in Awake and leaves the first Instance. CreateCountdownNumber
 * parents a countdown under the main canvas and starts it. CreateMoney places a money effect at a
 * world position and gives it a callback to run when its move ends.
 */
using System;
using UnityEngine;
using Pet.State;

namespace Pet.Effect
{
    public class EffectLoader : MonoBehaviour
    {
        const string EFFECT_PATH = "Prefabs/Effect/";
        const string COUNTDOWN = "CountdownNumberEffect";
        const string MONEY = "MoneyEffect";

        public static EffectLoader Instance;

        void Awake()
        {
            if (Instance != null && Instance != this)
            {
                Destroy(this.gameObject);
                return;
            }

            Instance = this;
        }

        /// <summary>
        /// 建立計時器
        /// </summary>
        public void CreateCountdownNumber(Vector2 anchoredPosition, int countdownSeconds, Action onCountdownEnd = null)
        {
            GameObject gobj = Instantiate(Resources.Load(EFFECT_PATH + COUNTDOWN)) as GameObject;
            // Passing false keeps local values, so the anchoredPosition set by Init is relative to
            // the canvas.
            gobj.transform.SetParent(GameStateService.MainCanvas.transform, false);
            gobj.GetComponent<CountdownNumberEffect>().Init(anchoredPosition, countdownSeconds, onCountdownEnd);
        }

        /// <summary>
        /// 建立金錢
        /// </summary>
        public void CreateMoney(Vector3 position, Action onMoveEnd = null)
        {
            GameObject gobj = Instantiate(Resources.Load(EFFECT_PATH + MONEY)) as GameObject;
            gobj.transform.position = position;
            // Set right after Instantiate, before the effect's Start and Update run, so its first
            // move already sees the callback.
            gobj.GetComponent<TrailMoveEffect>().onMoveEnd = onMoveEnd;
        }
    }
}
