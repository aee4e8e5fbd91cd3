/*
 * Scales the monster with age. The size lerps from the minimum to the maximum by age divided by
 * the configured life, and is recomputed each time a full second of Update time builds up.
 */
using UnityEngine;
using EvtaRio.Library;

// 寵物狀態機器人
namespace Pet
{
	public class MonsterStateController : MonsterStateBase
	{
		private float minSize = 0f;
		private float maxSize = 0f;
        /// <summary>
        /// Static, so the partial second carries over when the monster is re-created.
        /// </summary>
        private static float NowTime = 0f;
        private const float OneSecond = 1.0f;

        private float timeScale = 0f;
		private int maxLife;

        private int consumeLoyaltySpeed;

		public MonsterStateController(Monster monster) : base(monster)
		{
			this.minSize = StaticBase<string, Data.ConfigData, Data.ConfigDataManager>.Instance.Find("Monster_Min_Size").Value.ToFloat();
			this.maxSize = StaticBase<string, Data.ConfigData, Data.ConfigDataManager>.Instance.Find("Monster_Max_Size").Value.ToFloat();
			this.maxLife = StaticBase<string, Data.ConfigData, Data.ConfigDataManager>.Instance.Find("Monster_Max_Life").Value.ToInt();

            UpdateSize ();
        }

		public void Update(){
            NowTime += Time.deltaTime;

            if (NowTime >= OneSecond)
            {
                // Subtracting keeps the overshoot, so frames of 0.6 s each resize on the 2nd, 4th
                // and 5th frames.
                NowTime = NowTime - OneSecond;
                UpdateSize();
            }
        }

		public void UpdateSize(){
			// Lerp clamps t to 0..1; with sizes 0.5 to 1.5, age 50 of a life of 100 gives a scale
			// of 1.0.
			var val = Mathf.Lerp (minSize, maxSize, (float)Data.MonsterDataDynamic.Instance.MonsterNowAge / (float)maxLife);
			monsterThis.transform.localScale = new Vector3(val, val, val);
		}
	}
}
