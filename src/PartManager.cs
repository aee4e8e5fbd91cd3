/*
 * Builds one monster out of separate part prefabs and answers size and attachment-point queries
 * about it. Init instantiates one prefab per slot of gobjParts, falling back to gobjPartsDefault.
 * It moves each instance's sprites, bones and IK objects under this object's shared containers and
 * records them in two dictionaries keyed by part name. SetupPart then chains the bones together
 * with LinkPart and lifts the monster anchor to the bone root. The measurement and Trans
 * properties read those dictionaries, so they need Init to have run; CheckPartAndReSetup refreshes
 * most slots from MonsterDataDynamic and rebuilds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using Pet.Data;

namespace Pet
{
	public class PartManager : MonoBehaviour
	{
		public GameObject[] gobjParts = new GameObject[11]; //儲存目前身體各個部件
		public GameObject[] gobjPartsDefault = new GameObject[11]; //預設各個部件
		public Transform transSprites;
		public Transform transBones;
		public Transform transIKs;
		/// <summary>
		/// Multiplies the local scale at the end of each Init.
		/// </summary>
		private float partSize = 1f;

		/// <summary>
		/// Maps each part name to the Part component of its current instance; LinkPart and every
		/// property look parts up here, and the indexer throws KeyNotFoundException before Init has
		/// added the key.
		/// </summary>
		private Dictionary<Part.PartNames, Part> dictPartDatas = new Dictionary<Part.PartNames, Part> ();
		/// <summary>
		/// Holds every object that came out of a part's instance (its root plus the moved
		/// children), so the next Init can destroy them.
		/// </summary>
		private Dictionary<Part.PartNames, List<GameObject>> dictPartSources = new Dictionary<Part.PartNames, List<GameObject>> ();

		/// <summary>
		/// 取得腳底錨點的座標
		/// </summary>
		/// <value>怪獸錨點.</value>
		public float MonsterAnchorY
		{
			get
			{
				return dictPartDatas[Part.PartNames.Foot].boneMonsterAnchor.transform.position.y;
			}
		}

		/// <summary>
		/// 取得怪獸錨點的高度
		/// </summary>
		/// <value>怪物總高度.</value>
		public float MonsterHeight
		{
			get
			{
				float anchor = dictPartDatas[Part.PartNames.Foot].boneMonsterAnchor.transform.position.y;
				// Gives the world-space distance from this object's pivot down to the anchor:
				// pivot y 1 and anchor y -1.5 give 2.5. Unlike MonsterTotalHeight, it isn't
				// divided by scale.
				return transform.position.y - anchor;
			}
		}
	
		public float MonsterTotalHeight
		{
			get
			{
				float anchor = dictPartDatas[Part.PartNames.Foot].boneMonsterAnchor.transform.position.y;
				// The top is the Head's right end slot raised by that bone's length: a slot at y
				// 2.5 with length 0.5 gives an end of 3.
				float end = dictPartDatas[Part.PartNames.Head].boneEndSlot_R.transform.position.y + dictPartDatas[Part.PartNames.Head].boneEndSlot_R.length;
				Vector2 center = new Vector2(0, transform.position.y);
				Vector2 start = new Vector2(0, anchor);
				Vector2 big = new Vector2(0, end);
				// With x fixed at 0, each Distance is an absolute y gap. Pivot 0, anchor -2, end 3
				// and scale 2 give (2 + 3) / 2 = 2.5, the height before this object's scale.
				float distance = (Vector2.Distance(center, start) + Vector2.Distance(center, big)) / transform.localScale.x;
				return distance;
			}
		}

		/// <summary>
		/// 取得怪獸總寬
		/// </summary>
		/// <value>The monster total width.</value>
		public float MonsterTotalWidth
		{
			get
			{
				float left = dictPartDatas[Part.PartNames.Arm].boneEndSlot_L.transform.position.x;
				float right = dictPartDatas[Part.PartNames.Arm].boneEndSlot_R.transform.position.x;
				Vector2 center = new Vector2(transform.position.x, 0);
				Vector2 big = new Vector2(right, 0);
				Vector2 small = new Vector2(left, 0);
				// The width spans the Arm's two end slots, measured from the pivot x and divided
				// by the x scale: pivot 0, slots at -1.5 and 1.5, scale 1 give 3.
				float distance = (Vector2.Distance(center, small) + Vector2.Distance(center, big)) / transform.localScale.x;
				return distance;
			}
		}

		/// <summary>
		/// 取得怪物的中心高度
		/// </summary>
		/// <value>The monster center Y.</value>
		public float MonsterCenterY
		{
			get
			{
				float anchor = dictPartDatas[Part.PartNames.Foot].boneMonsterAnchor.transform.position.y;
				float end = dictPartDatas[Part.PartNames.Head].boneEndSlot_R.transform.position.y + dictPartDatas[Part.PartNames.Head].boneEndSlot_R.length;

				Vector2 center = new Vector2(0, transform.position.y);
				Vector2 start = new Vector2(0, anchor);
				Vector2 big = new Vector2(0, end);

				// Half of (top gap minus bottom gap) is how far the midpoint between anchor and
				// top sits from the pivot: pivot 0, anchor -2, end 3 give (3 - 2) / 2 = 0.5. The
				// result is a world-space offset, not an absolute y, and isn't divided by scale.
				float distance = (Vector2.Distance(center, big) - Vector2.Distance(center, start)) / 2;
				return (distance);
			}
		}

		/// <summary>
		/// 左手手（左調）到邊緣的座標點
		/// </summary>
		/// <value>The transform endpoint L.</value>
		public Transform TransLeftHandPosition
		{
			get
			{
				return dictPartDatas[Part.PartNames.Hand].boneEndSlot_L.transform;
			}
		}

		/// <summary>
		/// 右手（右子）到邊緣的座標點
		/// </summary>
		/// <value>The transform endpoint L.</value>
		public Transform TransRightHandPosition
		{
			get
			{
				return dictPartDatas[Part.PartNames.Hand].boneEndSlot_R.transform;
			}
		}

		/// <summary>
		/// 左手（左調）拿東西的座標點
		/// </summary>
		/// <value>The transform in hand L.</value>
		public Transform TransLeftInHandPosition
		{
			get
			{
				// Both in-hand points come from the InHand2 part, not from InHand.
				return dictPartDatas[Part.PartNames.InHand2].boneEndSlot_L.transform;
			}
		}

		/// <summary>
		/// 右手（右子）拿東西到的座標點
		/// </summary>
		/// <value>The transform in hand L.</value>
		public Transform TransRightInHandPosition
		{
			get
			{
				return dictPartDatas[Part.PartNames.InHand2].boneEndSlot_R.transform;
			}
		}

		/// <summary>
		/// Hat座標點.
		/// </summary>
		/// <value>The transform hat.</value>
		public Transform TransHatPosition
		{
			get
			{
				return dictPartDatas[Part.PartNames.Hat].boneEndSlot_R.transform;
			}
		}

		/// <summary>
		/// 頭上放Hat的組位點
		/// </summary>
		/// <value>The transform hat.</value>
		public Transform TransHatSoltPosition
		{
			get
			{
				return dictPartDatas[Part.PartNames.Head].boneEndSlot_R.transform;
			}
		}

		public bool IsInit{ get; set;}

		/// <summary>
		/// 初始化怪物佈局
		/// </summary>
		public void Init()
		{
			// An inactive object builds nothing, and IsInit keeps its previous value.
			if(!gameObject.activeInHierarchy)
			{
				return;
			}
			// Null entries take the default prefab at the same index before anything is
			// instantiated.
			CheckNullBoneAndSetDefault();

			List<GameObject> gobjRemoves = new List<GameObject>();

			// Index i doubles as the PartNames value, so gobjParts and gobjPartsDefault must be
			// ordered like the enum.
			for(int i = 0; i < gobjParts.Length; i++)
			{
				Part.PartNames name = (Part.PartNames)i;
				if(dictPartDatas.ContainsKey(name))
				{
					// On a rebuild the previous instance's objects are only queued here; they are
					// destroyed after the new parts have been linked.
					foreach(GameObject tmp in dictPartSources[name])
					{
						gobjRemoves.Add(tmp);
					}
					// SetupPart moved the old anchor to the bone root, out of the part's objects:
					// it is taken out there too, so the new anchor is the one SetupPart finds.
					if(dictPartDatas[name].boneMonsterAnchor != null)
					{
						dictPartDatas[name].boneMonsterAnchor.transform.SetParent(null);
						gobjRemoves.Add(dictPartDatas[name].boneMonsterAnchor.gameObject);
					}
					dictPartDatas.Remove(name);
					dictPartSources.Remove(name);
				}
				List<GameObject> gobjTmps = new List<GameObject>();
				Part tmpPart = Instantiate(gobjParts[i]).GetComponent<Part>();
				// Strips the suffix that Instantiate adds, so the instance keeps the prefab's
				// name.
				tmpPart.transform.name = tmpPart.transform.name.Replace("(Clone)", string.Empty);
				gobjTmps.Add(tmpPart.gameObject);
				// Child 0 is always taken because SetParent removes it from transSprites, and this
				// runs until the container is empty. The bone and IK loops below work the same
				// way.
				while(tmpPart.transSprites.childCount > 0)
				{
					gobjTmps.Add(tmpPart.transSprites.GetChild(0).gameObject);
					tmpPart.transSprites.GetChild(0).SetParent(transSprites);
				}
				while(tmpPart.transBones.childCount > 0)
				{
					gobjTmps.Add(tmpPart.transBones.GetChild(0).gameObject);
					tmpPart.transBones.GetChild(0).SetParent(transBones);
				}
				while(tmpPart.transIKs.childCount > 0)
				{
					gobjTmps.Add(tmpPart.transIKs.GetChild(0).gameObject);
					tmpPart.transIKs.GetChild(0).SetParent(transIKs);
				}
				dictPartDatas.Add(name, tmpPart);
				dictPartSources.Add(name, gobjTmps);
				// The emptied root stays under this object, keeping the Part component whose bone
				// fields LinkPart reads.
				tmpPart.gameObject.transform.SetParent(transform);
			}

			// Linking runs only after every part exists, because LinkPart skips any pair with a
			// missing part.
			SetupPart();

			foreach(UnityEngine.Object gobjTmp in gobjRemoves)
			{
				// Destroy is deferred and works only in play mode, so in the editor
				// DestroyImmediate is used instead.
				if (Application.isPlaying) 
				{
					GameObject.Destroy (gobjTmp);
				} 
				else 
				{
					GameObject.DestroyImmediate (gobjTmp);
				}
			}
			// With partSize at 1 the scale is unchanged; any other value would compound on every
			// Init call.
			transform.localScale *= partSize;
			IsInit = true;
		}

		/// <summary>
		/// 檢查怪物資料是否有更新
		/// </summary>
		public void CheckPartAndReSetup()
		{
			// Ten slots are refreshed from the first part MonsterDataDynamic returns. InHand2 is
			// not listed and keeps its current prefab, and Init then rebuilds every part.
			ChangePart(Part.PartNames.Arm);
			ChangePart(Part.PartNames.Back);
			ChangePart(Part.PartNames.Body);
			ChangePart(Part.PartNames.Face);
			ChangePart(Part.PartNames.Foot);
			ChangePart(Part.PartNames.Hand);
			ChangePart(Part.PartNames.Hat);
			ChangePart(Part.PartNames.Head);
			ChangePart(Part.PartNames.InHand);
			ChangePart(Part.PartNames.Leg);
			Init();
		}

		/// <summary>
		/// 隱藏手上物品
		/// </summary>
		public void HideInHand()
		{
			// Only direct children of transSprites are checked, and a name containing InHand also
			// matches InHand2 objects.
			foreach(Transform tmp in transSprites.transform)
			{
				if(tmp.name.Contains("InHand"))
				{
					tmp.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// 顯示手上物品
		/// </summary>
		public void EnableInHand()
		{
			foreach(Transform tmp in transSprites.transform)
			{
				if(tmp.name.Contains("InHand"))
				{
					tmp.gameObject.SetActive(true);
				}
			}
		}

		/// <summary>
		/// 隱藏帽子
		/// </summary>
		public void HideHat()
		{
			// Matching is by substring, so every direct sprite child whose name contains Hat is
			// toggled.
			foreach(Transform tmp in transSprites.transform)
			{
				if(tmp.name.Contains("Hat"))
				{
					tmp.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// 顯示帽子
		/// </summary>
		public void EnableHat()
		{
			foreach(Transform tmp in transSprites.transform)
			{
				if(tmp.name.Contains("Hat"))
				{
					tmp.gameObject.SetActive(true);
				}
			}
		}

		private void ChangePart(Part.PartNames partName)
		{
			GameObject gobjGet = MonsterDataDynamic.Instance.GetFirstPart(partName);
			// A null result is stored as it is; CheckNullBoneAndSetDefault swaps in the default
			// during Init.
			gobjParts[(int)partName] = gobjGet;
		}

		// 防呆：確認所有生成怪物的部件都存在，缺少時使用預設部件
		private void CheckNullBoneAndSetDefault()
		{
			for(int i = 0; i < gobjParts.Length; i++)
			{
				if(gobjParts[i] == null)
				{
					gobjParts[i] = gobjPartsDefault[i];
				}
			}
		}

		/// <summary>
		/// 連接package內的骨架
		/// </summary>
		private void SetupPart()
		{
			//因為對物件會損壞其他物件的骨架, 所以要由里到外依序建立
			//最內層
			LinkPart(Part.PartNames.Head, Part.PartNames.Body, Part.PartDirection.Right);
			LinkPart(Part.PartNames.Hat, Part.PartNames.Head, Part.PartDirection.Right);
			LinkPart(Part.PartNames.InHand, Part.PartNames.Hand, Part.PartDirection.Right);
			LinkPart(Part.PartNames.InHand, Part.PartNames.Hand, Part.PartDirection.Left);
			LinkPart(Part.PartNames.InHand2, Part.PartNames.Hand, Part.PartDirection.Right);
			LinkPart(Part.PartNames.InHand2, Part.PartNames.Hand, Part.PartDirection.Left);
			LinkPart(Part.PartNames.Foot, Part.PartNames.Leg, Part.PartDirection.Right);
			LinkPart(Part.PartNames.Foot, Part.PartNames.Leg, Part.PartDirection.Left);
			LinkPart(Part.PartNames.Hand, Part.PartNames.Arm, Part.PartDirection.Right);
			LinkPart(Part.PartNames.Hand, Part.PartNames.Arm, Part.PartDirection.Left);


			// Face uses direction None, so its boneBeginSlot_R attaches to the Head's boneFaceSlot
			// field with no suffix.
			LinkPart(Part.PartNames.Face, Part.PartNames.Head, Part.PartDirection.None, "boneFaceSlot");

			//中間外層
			LinkPart(Part.PartNames.Arm, Part.PartNames.Body, Part.PartDirection.Right, "boneShoulderSlot");
			LinkPart(Part.PartNames.Arm, Part.PartNames.Body, Part.PartDirection.Left, "boneShoulderSlot");
			LinkPart(Part.PartNames.Back, Part.PartNames.Body, Part.PartDirection.Right, "boneScapularSlot");
			LinkPart(Part.PartNames.Back, Part.PartNames.Body, Part.PartDirection.Left, "boneScapularSlot");
			LinkPart(Part.PartNames.Leg, Part.PartNames.Body, Part.PartDirection.Right, "bonePelvisSlot");
			LinkPart(Part.PartNames.Leg, Part.PartNames.Body, Part.PartDirection.Left, "bonePelvisSlot");

			//把骨架MonsterAnchor拖到骨架最上層
			List<Transform> updateTmps = new List<Transform>();
			// Breadth-first search over the bone tree, one level per pass, so the shallowest
			// anchor is found first.
			updateTmps.Add(transBones);
			while(updateTmps.Count > 0)
			{
				List<Transform> updateNexts = new List<Transform>();
				foreach(Transform tmp in updateTmps)
				{
					foreach(Transform a in tmp)
					{
						if(a.name == "Monster_Anchor_DONT_MOVE")
						{
							a.SetParent(transBones);
							// Zeroing the local x centres the anchor horizontally under the bone
							// root and keeps its y.
							a.SetLocalPosition_X(0);
							// Returning right after SetParent stops at the first anchor and leaves
							// the loop over a child list that has just changed.
							return;
						}
						updateNexts.Add(a);
					}
				}
				updateTmps.Clear();
				updateTmps = updateNexts;
			}
		}

		/// <summary>
		/// 組合沒有父子關係的部件
		/// </summary>
		/// <param name="partSource">Part source.</param>
		/// <param name="partSlot">Part target.</param>
		/// <param name="partDirection">Part direction.</param>
		/// <param name="partSpecific">Part specific.</param>
		private void LinkPart(Part.PartNames partSource, Part.PartNames partSlot, Part.PartDirection partDirection = Part.PartDirection.None, string partSpecific = "boneEndSlot")
		{
			if(!dictPartDatas.ContainsKey(partSource) || !dictPartDatas.ContainsKey(partSlot))
			{
				return;
			}
			if(dictPartDatas[partSource] == null || dictPartDatas[partSlot] == null)
			{
				return;
			}

			// Left uses the _L begin bone, while Right and None both use _R.
			string strSource = partDirection == Part.PartDirection.Left ? "boneBeginSlot_L" : "boneBeginSlot_R";
			// The slot field gets _R, _L or no suffix. Arm to Body on Left reads
			// boneShoulderSlot_L on Body and boneBeginSlot_L on Arm.
			partSpecific += partDirection == Part.PartDirection.Right ? "_R" : (partDirection == Part.PartDirection.Left ? "_L" : string.Empty);
			// GetField with no binding flags finds only public fields, so these bone fields must
			// be public on Part.
			FieldInfo field1 = typeof(Part).GetField(strSource);
			FieldInfo field2 = typeof(Part).GetField(partSpecific);
			Anima2D.Bone2D boneSource = (Anima2D.Bone2D)field1.GetValue(dictPartDatas[partSource]);
			Anima2D.Bone2D boneSlot = (Anima2D.Bone2D)field2.GetValue(dictPartDatas[partSlot]);

			if(boneSource == null)
			{
				return;
			}
			boneSource.transform.SetParent(boneSlot.transform);
			// Places the source bone at the tip of the slot bone, one bone length along the slot's
			// local x axis.
			boneSource.transform.localPosition = new Vector3(boneSlot.length, 0, 0);
		}
	}
}
