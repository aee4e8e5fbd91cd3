/*
 * Runs the pet as a state machine over ActionState, driven by Update, animation-end callbacks,
 * mouse presses and the FoodDown and SceneDown events. Start builds five helper controllers that
 * all share this instance. Update moves the monster through the move controller while it is in a
 * walking state, then asks the eat or scene controller whether it has arrived.
 * UpdateAnimationState chooses the next action in this order: balking at a work scene when loyalty
 * is low, death, a loaded scene, food, then a weighted random Idle, Feeling or Walk.
 * OnAnimationEnd closes Eat and Dead, and the end of Dead resets the data and loads an egg.
 */
using UnityEngine;
using EvtaRio.Library;
using System.Collections.Generic;

using Pet.Event;
using Pet.Scene;

namespace Pet
{
	/// <summary>
	/// 怪獸本體
	/// </summary>
	public class Monster : MonoBehaviour
	{
		/// <summary>
		/// Default means no action is chosen yet. Resetting freezes every handler until this
		/// monster is replaced.
		/// </summary>
		private enum ActionState{
			Default, Idle, Walk, Feeling, GoToEat, Eat, GoToScene, Dead, Resetting
		}

		public static Monster Instance = null;

		public Pet.Animation.AnimationManager animationManager = null;
		public PartManager partManager = null;

		public Transform transFeeling = null;

		private ActionState nowActionState = ActionState.Default;
		/// <summary>
		/// Values are cumulative upper bounds, not single weights: after Awake they are Idle 40,
		/// Feeling 70 and Walk 100.
		/// </summary>
		private Dictionary<ActionState, int> dictActions = new Dictionary<ActionState, int>();	// 各動作機率總和

		/// <summary>
		/// Reaches 100 after Awake and is the exclusive upper bound of the random roll.
		/// </summary>
		private int totalScale = 0;	// 各動作機率總和

		private MonsterStateController monsterStateController = null;
		private MonsterMoveStateController moveStateController = null;
		private MonsterEatStateController eatStateController = null;
		private MonsterSceneStateController sceneStateController = null;

		private MonsterDeadStateController deadStateController = null;

		/// <summary>
		/// While set, age-based resizing is paused so the 0.8 press squash is not overwritten.
		/// </summary>
		private bool isTouchDown = false;

		/// <summary>
		/// Screen-pixel band where a press counts. On a 1000 px tall screen it runs from 250 to
		/// 900.
		/// </summary>
		private float mouseYMax = 0;
		private float mouseYMin = 0;

		/// <summary>
		/// Sentinel meaning "no previous position". It is static so that it survives the destroy
		/// and re-create of the monster.
		/// </summary>
		private static Vector3 OldPosition = new Vector3 (-10000.0f, -10000.0f, -10000.0f);

		/// <summary>
		/// Keeps the old monster's position for the new one, except while it was resetting after
		/// death; then the sentinel makes the new monster spawn at the default spot. Instance
		/// points at the new prefab copy at once.
		/// </summary>
		public static void CreateAndRemoveOldMonster(){
			if (Instance != null) {
				if (Instance.nowActionState != ActionState.Resetting) {
					OldPosition = Instance.transform.position; 
				} else {
					OldPosition = new Vector3 (-10000.0f, -10000.0f, -10000.0f);
				}

				Destroy (Instance.gameObject);
			}

			GameObject go = Instantiate (Resources.Load ("Prefabs/Monster")) as GameObject;
			Monster.Instance = go.GetComponent<Monster> ();
		}

		#region Unity Method
		/// <summary>
		/// Entries must be enumerated in the order they are added, so that thresholds ascend for
		/// the lookup in UpdateAnimationState.
		/// </summary>
		private void Awake () {
			int randIdle = 40;
			int randWalk = 30;
			int randFeel = 30;

			totalScale += randIdle;
			dictActions.Add(ActionState.Idle, totalScale);

			totalScale += randFeel;
			dictActions.Add(ActionState.Feeling, totalScale);

			totalScale += randWalk;
			dictActions.Add(ActionState.Walk, totalScale);

			animationManager.onAnimationEnd = OnAnimationEnd;

			EventCenter<PetEvent.EventType, object>.AddListener (PetEvent.EventType.FoodDown, OnFoodDown);
			EventCenter<PetEvent.EventType, object>.AddListener (PetEvent.EventType.SceneDown, OnSceneDown);
			mouseYMax = Screen.height * 0.9f;
			mouseYMin = Screen.height * 0.25f;
		}

		private void Start(){
			// 檢查身上是否有配件！
			partManager.CheckPartAndReSetup ();

			// SetParent keeps the world position, so the icon is placed relative to the hat slot
			// and then stays on the body root instead of following the hat bone.
			transFeeling.SetParent (partManager.TransHatSoltPosition);
			transFeeling.localPosition = new Vector3 (1.2f, -1f, 0.0f);
			transFeeling.SetParent (transform);

			// Parts are set up first because MonsterHeight feeds this default spawn height.
			if (OldPosition == new Vector3 (-10000.0f, -10000.0f, -10000.0f)) {
				transform.position = new Vector3 (0f, -1.3f + partManager.MonsterHeight, 0f);
			} else {
				transform.position = OldPosition;
			}

			// Built after the position is set, because the move controller takes the current
			// position as its first target. The size controller also applies the age scale here.
			monsterStateController = new MonsterStateController (this);
			moveStateController = new MonsterMoveStateController (this);
			eatStateController = new MonsterEatStateController (this);
			sceneStateController = new MonsterSceneStateController (this);
			deadStateController = new MonsterDeadStateController (this);
			// The Happy animation's end reaches OnAnimationEnd, which picks the first real action.
			nowActionState = ActionState.Feeling;

			animationManager.PlayAnimation (Animation.AnimationService.Happy, true);
			Audio.AudioService.PlaySound (Audio.AudioLoader.AudioName.Pet_Evolve);

			BoxCollider2D collider = GetComponent<BoxCollider2D>();
			collider.size = new Vector2(partManager.MonsterTotalWidth, partManager.MonsterTotalHeight);
			collider.offset = new Vector2(0, partManager.MonsterCenterY);
		}

		private void Update () {
			if (!State.GameState.IsGamePlay) {
				return;
			}

			if(nowActionState == ActionState.Resetting){
				return;
			}

			if (nowActionState == ActionState.Dead) {
				deadStateController.Update ();
				return;
			}

			// Only the three walking states move; every other state waits for an animation end or
			// an event.
			if (nowActionState != ActionState.Walk && nowActionState != ActionState.GoToEat && nowActionState != ActionState.GoToScene) {
                return;
			}

			if (!isTouchDown) {
				monsterStateController.Update ();
			}

			// True only when the monster stands exactly on its target.
			if (!moveStateController.Update ()) {
				return;
			}

			switch (nowActionState) {
			case ActionState.Walk:
				nowActionState = ActionState.Default;
				UpdateAnimationState ();
				break;
			case ActionState.GoToEat:
				if (eatStateController.Update ()) {
					nowActionState = ActionState.Eat;
					// Animation events on this clip call PickFoodUp and PlayEatStep, and its end
					// finishes the meal in OnAnimationEnd.
					animationManager.PlayAnimation (Animation.AnimationService.Eat);
				} else {
					// The target food was lost before arrival; GoToEat ends and the next action is
					// picked, which walks to the nearest remaining food when there is one.
					nowActionState = ActionState.Default;
					UpdateAnimationState ();
				}
				break;
			case ActionState.GoToScene:
				if (sceneStateController.Update ()) {
                    // 抵達場景，播動畫
                    SceneLoader.Instance.listScenes [0].Play (this);
					nowActionState = ActionState.Default;

                    if (SceneLoader.Instance.listScenes[0].isMiniGame)
                    {
                        State.GameState.ToMiniGameState();
                    }
                    else
                    {
                        State.GameState.ToSceneState();
                    }
					return;                   
				} else {
					// The scene's start point was missed; GoToScene ends and the scene is sought
					// again.
					nowActionState = ActionState.Default;
					UpdateAnimationState ();
				}
				break;

			}

		}

		void OnDestroy () {
			EventCenter<PetEvent.EventType, object>.RemoveListener (PetEvent.EventType.FoodDown, OnFoodDown);
			EventCenter<PetEvent.EventType, object>.RemoveListener (PetEvent.EventType.SceneDown, OnSceneDown);
		}
		#endregion

		public void Idel(){
			nowActionState = ActionState.Idle;
			animationManager.PlayAnimation (Animation.AnimationService.Idle, false);
		}

		public void UpdateAnimationState(){
			if (!State.GameState.IsGamePlay) {
				return;
			}

			if (nowActionState == ActionState.Dead || nowActionState == ActionState.Resetting) {
				return;
			}

			// While heading to a scene whose name contains "Work" with loyalty 35 or less, the
			// monster may balk. Range(0,100) gives 0..99, so `<= probability` passes always at
			// loyalty 0 or below, 76 of 100 times up to 15, and 51 of 100 otherwise. The balk
			// plays Dismay 1 time in 3 and Anger otherwise.
			if (nowActionState == ActionState.GoToScene && Data.MonsterDataDynamic.Instance.monsterLoyalty <= 35 
				&& (SceneLoader.Instance.listScenes[0].name).Contains("Work")) {
				
				int probability = 0;
				if (Data.MonsterDataDynamic.Instance.monsterLoyalty <= 0) {
					probability = 100;	
				} else if (Data.MonsterDataDynamic.Instance.monsterLoyalty <= 15) {
					probability = 75;
				} else {
					probability = 50;	
				}

				if (UnityEngine.Random.Range (0, 100) <= probability) {
					if (UnityEngine.Random.Range (0, 3) == 0) {
						nowActionState = ActionState.Feeling;
						animationManager.PlayAnimation (Animation.AnimationService.Dismay, false);
					} else {
						nowActionState = ActionState.Feeling;
						animationManager.PlayAnimation (Animation.AnimationService.Anger, false);
					}
					return;
				}
			}

			// A walking state keeps going; arrival in Update ends it.
			if (nowActionState == ActionState.Walk 
				|| nowActionState == ActionState.GoToEat
				|| nowActionState == ActionState.GoToScene	) {
				return;
			}

			if (Data.MonsterDataDynamic.Instance.IsDead) {
				// 如果死了，播放死掉動畫
				animationManager.PlayAnimation (Animation.AnimationService.Dead, false);
				nowActionState = ActionState.Dead;
				return;
			}

			// Reset before the handlers below, because they reject Feeling, Eat and GoToScene.
			nowActionState = ActionState.Default;

			// A loaded scene takes priority over food lying around.
			if (SceneLoader.Instance.listScenes.Count > 0 && SceneLoader.Instance.listScenes[0].isLoadingDone) {
				OnSceneDown (null);
				return;
			}

			var food = GameObject.FindGameObjectWithTag ("Food");
			if (food != null) {
				OnFoodDown (null);
				return;
			}

			// A roll of 0–39 gives Idle, 40–69 Feeling and 70–99 Walk; for example, 55 passes
			// Idle's bound of 40 and stops at Feeling's 70.
			int randomValue = UnityEngine.Random.Range (0, totalScale);
			foreach (KeyValuePair<ActionState, int> element in dictActions) {
				if (element.Value > randomValue) {
					nowActionState = element.Key;
					switch (element.Key) {
					case ActionState.Idle:
						animationManager.PlayAnimation (Animation.AnimationService.Idle, false);
						break;
					case ActionState.Feeling:
						animationManager.PlayAnimation (Animation.AnimationService.Feeling, false);
						break;
					case ActionState.Walk:
						moveStateController.MoveToRandomPosition ();
						animationManager.PlayAnimation (Animation.AnimationService.Walk, false);
						break;
					default:
						break;
					}
					return;
				}
			}	
		}

		/// <summary>
		/// Accepts only calm or walking states, and only inside the vertical screen band.
		/// </summary>
		private void OnMouseDown(){
			if (!State.GameState.IsGamePlay) {
				return;
			}

			if (nowActionState != ActionState.GoToEat 
				&& nowActionState != ActionState.Walk 
				&& nowActionState != ActionState.GoToScene 
				&& nowActionState != ActionState.Idle 
				&& nowActionState != ActionState.Default
				&& nowActionState != ActionState.Feeling) {
				return;
			}

			if (Input.mousePosition.y < mouseYMin || Input.mousePosition.y > mouseYMax) {
				return;
			}

			this.isTouchDown = true;
			this.transform.transform.localScale = this.transform.transform.localScale * 0.8f;
			Audio.AudioService.PlaySound (Audio.AudioLoader.AudioName.TouchMonsterDown);
		}

		/// <summary>
		/// Restores the age-based size that the press squashed. Then it interrupts any walk with
		/// Feeling, which leaves the move target unused.
		/// </summary>
		private void OnMouseUp(){
			if (!this.isTouchDown) {
				return;
			}

			this.isTouchDown = false;
			this.monsterStateController.UpdateSize ();
			Audio.AudioService.PlaySound (Audio.AudioLoader.AudioName.TouchMonsterUp);

			if (!State.GameState.IsGamePlay) {
				return;
			}

			if (nowActionState != ActionState.GoToEat 
				&& nowActionState != ActionState.Walk 
				&& nowActionState != ActionState.GoToScene 
				&& nowActionState != ActionState.Idle 
				&& nowActionState != ActionState.Default
				&& nowActionState != ActionState.Feeling) {
				return;
			}

			nowActionState = ActionState.Feeling; 
			animationManager.PlayAnimation (Animation.AnimationService.Feeling, false);
		}

		/// <summary>
		/// 食物被按下
		/// </summary>
		private void OnFoodDown(object eventData){
			if (!State.GameState.IsGamePlay) {
				return;
			}

			if (nowActionState == ActionState.Dead || nowActionState == ActionState.Resetting) {
				return;
			}

			if (nowActionState == ActionState.Feeling 
				|| nowActionState == ActionState.Eat
				|| nowActionState == ActionState.GoToScene	) {
				return;
			}

			if (!eatStateController.UpdateFoodTargetPosition ()) {
				return;
			}

			// The target is not clamped, so food outside the random-walk area can still be
			// reached.
			moveStateController.SetTargetPosition (eatStateController.FoodPosition,false);
			nowActionState = ActionState.GoToEat;
			animationManager.PlayAnimation (Animation.AnimationService.Walk, false);
		}

		/// <summary>
		/// Same gate as OnFoodDown, but it walks to the start point of the first loaded scene.
		/// </summary>
		private void OnSceneDown(object eventData){
			if (!State.GameState.IsGamePlay) {
				return;
			}

			if (nowActionState == ActionState.Dead || nowActionState == ActionState.Resetting) {
				return;
			}

			if (nowActionState == ActionState.Feeling 
				|| nowActionState == ActionState.Eat
				|| nowActionState == ActionState.GoToScene	) {
				return;
			}

			if (!sceneStateController.UpdateSceneTargetPosition ()) {
				return;
			}

			moveStateController.SetTargetPosition (sceneStateController.TargetPosition, false);
			nowActionState = ActionState.GoToScene;
			animationManager.PlayAnimation (Animation.AnimationService.Walk, false);		
		}

		private void OnAnimationEnd(){
			if(nowActionState == ActionState.Resetting){
				return;
			}

			if (nowActionState == ActionState.Eat) {
				nowActionState = ActionState.Default;
				eatStateController.EatEnd ();

				// Range(0,10) gives 0..9, so `<= 6` passes 7 times in 10. With a maximum energy of
				// 100, energy must be at least 80.
				if (Data.MonsterDataDynamic.Instance.monsterEnergy >= Data.MonsterDataDynamic.Instance.MonsterMaxEnergy * 0.8f && Random.Range(0, 10) <= 6) {
					nowActionState = ActionState.Feeling;
					animationManager.PlayAnimation (Animation.AnimationService.Full);
					return;
				}
			} else if (nowActionState == ActionState.Dead) {
				// Resetting blocks Update, the handlers and further animation ends while the egg
				// takes over.
				nowActionState = ActionState.Resetting;
				Data.DynamicDataService.ResetData ();
				EggLoader.Instance.LoadEgg ();
				return;
			}

			UpdateAnimationState ();
		}


		#region Animation Evnets 動畫事件主要寫在這裡
		/// <summary>
		/// Called by name from animation events on the clips; each forwards to the eat controller.
		/// </summary>
		private void PickFoodUp(){
			eatStateController.PickFoodUp ();
		}

		private void PlayEatStep(int step){
			eatStateController.PlayEatStep (step);
		}
        #endregion

        /// <summary>
        /// Animation event on the death clip; the fade then runs from Update while the state is
        /// Dead.
        /// </summary>
        private void PlayDeadAlpha()
        {
            deadStateController.PlayDeadAlpha();
        }
    }
}
