/*
 * Holds the start point of the first loaded scene as a walk target and reports arrival within 0.1
 * units.
 */
using UnityEngine;
using Pet.Scene;

namespace Pet
{
	public class MonsterSceneStateController : MonsterStateBase
	{
		public Vector3 TargetPosition {
			get ;
			set ;
		}

		public MonsterSceneStateController(Monster monster) : base(monster)
		{
			
		}

		public bool Update(){
			var dis = Vector3.Distance (TargetPosition, monsterThis.transform.position);
			return dis <= 0.1f;
		}


		public bool UpdateSceneTargetPosition(){
			if(SceneLoader.Instance.listScenes.Count <= 0){
				return false;
			}

			TargetPosition = SceneLoader.Instance.listScenes [0].transStartPosition.position;
			return true;
		}
	}
}
