/*
 * Plays the battle scene: after base setup it pushes the background back, resets the monster's
 * rotation, plays the battle animation and calls End after 5.2 seconds.
 */
using UnityEngine;
using Pet.Data;
using Pet.Animation;

namespace Pet.Scene
{
//戰鬥
	public class Game_10_Controller : SceneBase
	{
		public SpriteRenderer spriteBack; //戰鬥的背景

		public override void Play (Monster monster)
		{
			base.Play (monster);

			// The order drops by another 400 on every Play call.
			spriteBack.sortingOrder -= 400;

			#region // 怪獸的位置及大小
			this.monster.transform.localRotation = Quaternion.identity;
			#endregion

			monsterAnimationManager.PlayAnimation (AnimationService.Game_10, false);  //--->意指contral裡面的 Game_10_Controller 戰鬥動作

			Invoke ("End", 5.2f);
		}
	}
}
