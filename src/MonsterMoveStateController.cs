/*
 * Steps the monster toward a target at a fixed speed and turns it to face the target. Random and
 * clamped targets use the configured X range and a Y range widened by MonsterHeight on both sides.
 */
using UnityEngine;
using EvtaRio.Library;
using Pet.Scene;

namespace Pet
{
	/// <summary>
	/// 怪獸移動方法
	/// </summary>
	public class MonsterMoveStateController : MonsterStateBase
	{
		/// <summary>
		/// World units per second.
		/// </summary>
		private float moveSpeed = 1.0f;
		
		private Vector3 targetPosition = Vector3.zero;

		private float minMoveRange_X;
		private float maxMoveRange_X;
		private float minMoveRange_Y;
		private float maxMoveRange_Y;

		public MonsterMoveStateController(Monster monster) : base(monster)
		{
			// Starting at the current position means the first Update reports arrival.
			targetPosition = monsterThis.transform.position;

			minMoveRange_X = StaticBase<string, Data.ConfigData, Data.ConfigDataManager>.Instance.Find("Min_Move_Range_X").Value.ToFloat();
			maxMoveRange_X = StaticBase<string, Data.ConfigData, Data.ConfigDataManager>.Instance.Find("Max_Move_Range_X").Value.ToFloat();

			minMoveRange_Y = StaticBase<string, Data.ConfigData, Data.ConfigDataManager>.Instance.Find("Min_Move_Range_Y").Value.ToFloat();
			maxMoveRange_Y = StaticBase<string, Data.ConfigData, Data.ConfigDataManager>.Instance.Find("Max_Move_Range_Y").Value.ToFloat();
		}

		#region Public Method
		public bool Update(){
			monsterThis.transform.position = Vector3.MoveTowards(monsterThis.transform.position, targetPosition, moveSpeed * Time.deltaTime);
			// Exact equality works because MoveTowards returns the target itself once the
			// remaining distance is within one step.
			return targetPosition == monsterThis.transform.position;
		}

		public void MoveToRandomPosition(){
			// With a Y range of -3 to -1 and a height of 0.5, targets span -3.5 to -0.5.
			float playerHeight = this.minMoveRange_Y - monsterThis.partManager.MonsterHeight;
			float playerMaxHeight = this.maxMoveRange_Y + monsterThis.partManager.MonsterHeight;

			var pos_x = Random.Range (minMoveRange_X, maxMoveRange_X);
			var pos_y = Random.Range (playerHeight, playerMaxHeight);
			SetTargetPosition (new Vector3(pos_x, pos_y, 0f), true);
		}

		public void SetTargetPosition(Vector3 targetPosition, bool isLimit = true){
			if (isLimit) {
				// 計算移動範圍
				float playerHeight = this.minMoveRange_Y - monsterThis.partManager.MonsterHeight;
				float playerMaxHeight = this.maxMoveRange_Y + monsterThis.partManager.MonsterHeight;

				targetPosition.x = Mathf.Clamp (targetPosition.x, minMoveRange_X, maxMoveRange_X);
				targetPosition.y = Mathf.Clamp (targetPosition.y, playerHeight, playerMaxHeight);
			}

			this.targetPosition = targetPosition;

			// 轉向
			float value = monsterThis.transform.position.x > this.targetPosition.x ? 180f : 0f;
            monsterThis.transform.localRotation = Quaternion.Euler (0f, value, 0f);
		}
		#endregion
	}
}
