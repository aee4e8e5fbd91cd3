/*
 * Holds one body part's sprite, bone and IK roots and its Bone2D attachment slots, many with right
 * and left variants. The enums name the sides and the part kinds.
 */
using UnityEngine;
using Anima2D;
using EvtaRio.Library;

namespace Pet
{
	public class Part : MonoBehaviour {

		/// <summary>
		/// None is 0 for parts that have no side.
		/// </summary>
		public enum PartDirection{
			None = 0, Right, Left	
		}

		public enum PartNames{
			Arm = 0, Back, Body, Face, Foot, Hand, Hat, Head, InHand, Leg, InHand2
		}

		public Transform transSprites = null;
		public Transform transBones = null;
		public Transform transIKs = null;
		public Bone2D boneBeginSlot_R = null;
		public Bone2D boneBeginSlot_L = null;
		public Bone2D boneEndSlot_R = null;
		public Bone2D boneEndSlot_L = null;
		public Bone2D boneFaceSlot = null;
		public Bone2D boneShoulderSlot_R = null;
		public Bone2D boneShoulderSlot_L = null;
		public Bone2D boneScapularSlot_R = null;
		public Bone2D boneScapularSlot_L = null;
		public Bone2D bonePelvisSlot_R = null;
		public Bone2D bonePelvisSlot_L = null;
		public Bone2D boneMonsterAnchor = null;
	}
}
