/*
 * A singleton component that rebuilds the monster through Monster.CreateAndRemoveOldMonster. It
 * does so when parts change, and on entering play from the menu only if the pet's data says it was
 * created.
 */
using Pet.Event;
using EvtaRio.Library;
using UnityEngine;

namespace Pet
{
	public class MonsterLoader : MonoBehaviour {

		public static MonsterLoader Instance = null;

		// Use this for initialization
		void Awake () {
			// A duplicate destroys itself before subscribing, so the events are handled once.
			if (MonsterLoader.Instance != null && MonsterLoader.Instance != this) {
				Destroy (gameObject);
				return;
			}

			MonsterLoader.Instance = this;

            EventCenter<PetEvent.EventType, object>.AddListener(PetEvent.EventType.MenuToGamePlay, OnCheckMonsterCreatedState);
			EventCenter<PetEvent.EventType, object>.AddListener (PetEvent.EventType.MonsterPartChanged, OnCreateAndRemoveOldMonster);
		}

		void OnDestroy () {
            EventCenter<PetEvent.EventType, object>.RemoveListener(PetEvent.EventType.MenuToGamePlay, OnCheckMonsterCreatedState);
			EventCenter<PetEvent.EventType, object>.RemoveListener (PetEvent.EventType.MonsterPartChanged, OnCreateAndRemoveOldMonster);
		}

		public void OnCreateAndRemoveOldMonster(object eventData = null){
			Monster.CreateAndRemoveOldMonster ();
		}

		private void OnCheckMonsterCreatedState(object eventData){
			if(Data.MonsterDataDynamic.Instance.isCreated){
				OnCreateAndRemoveOldMonster ();
			}		
		}

	}
}
