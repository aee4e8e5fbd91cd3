using System;
using System.Collections.Generic;
using UnityEngine;
using Anima2D;
using Pet;
using Pet.Animation;

namespace Example
{
    /// <summary>The monster prefab and its part prefabs (Prefabs/Parts/Pet_&lt;id&gt;/...): blank parts with the bones Part names.</summary>
    public static partial class Prefabs
    {
        /// <summary>A bone of a part: its Part field, the bone it hangs from (null: the part's Bones), where, which way, how long.</summary>
        struct BoneSpec
        {
            public string field, parent;
            public float x, y, angle, length;
            public BoneSpec(string field, string parent, float x, float y, float angle, float length)
            {
                this.field = field; this.parent = parent; this.x = x; this.y = y; this.angle = angle; this.length = length;
            }
        }

        /// <summary>
        /// Each part's rig, in the part's own space (a bone points along its x; 90 up, -90 down, 180 left).
        /// The monster joins the parts at the slots' tips; the foot's anchor gives its height.
        /// </summary>
        static readonly Dictionary<Part.PartNames, BoneSpec[]> Rigs = new Dictionary<Part.PartNames, BoneSpec[]>
        {
            { Part.PartNames.Body, new[] {
                new BoneSpec("boneEndSlot_R", null, 0, 0.5f, 90, 0.5f),
                new BoneSpec("boneShoulderSlot_R", null, 0, 0.6f, 0, 0.4f), new BoneSpec("boneShoulderSlot_L", null, 0, 0.6f, 180, 0.4f),
                new BoneSpec("boneScapularSlot_R", null, 0, 0.5f, 0, 0.2f), new BoneSpec("boneScapularSlot_L", null, 0, 0.5f, 180, 0.2f),
                new BoneSpec("bonePelvisSlot_R", null, 0, 0, 0, 0.25f), new BoneSpec("bonePelvisSlot_L", null, 0, 0, 180, 0.25f) } },
            { Part.PartNames.Head, new[] {
                new BoneSpec("boneBeginSlot_R", null, 0, 0, 90, 0.8f),
                new BoneSpec("boneEndSlot_R", "boneBeginSlot_R", 0.8f, 0, 0, 0.2f),
                new BoneSpec("boneFaceSlot", "boneBeginSlot_R", 0.4f, 0, -90, 0.1f) } },
            { Part.PartNames.Hat, new[] {
                new BoneSpec("boneBeginSlot_R", null, 0, 0, 90, 0.3f), new BoneSpec("boneEndSlot_R", "boneBeginSlot_R", 0.3f, 0, 0, 0.1f) } },
            { Part.PartNames.Face, new[] { new BoneSpec("boneBeginSlot_R", null, 0, 0, 0, 0.3f) } },
            { Part.PartNames.Back, Pair("boneBeginSlot", null, 0, 0.4f) },
            { Part.PartNames.Arm, Chain(0, 0.5f, 0.1f) },
            { Part.PartNames.Hand, Chain(0, 0.2f, 0.05f) },
            { Part.PartNames.InHand, Pair("boneBeginSlot", null, 0, 0.1f) },
            { Part.PartNames.InHand2, Chain(0, 0.1f, 0f) },
            { Part.PartNames.Leg, Chain(-90, 0.5f, 0.1f, true) },
            { Part.PartNames.Foot, new[] {
                new BoneSpec("boneBeginSlot_R", null, 0, 0, -90, 0.1f), new BoneSpec("boneBeginSlot_L", null, 0, 0, -90, 0.1f),
                new BoneSpec("boneMonsterAnchor", "boneBeginSlot_R", 0.1f, 0, 0, 0) } },
        };

        /// <summary>Draw depth of each part's sprite (AnimationChangeLayer turns it into the sorting order).</summary>
        static readonly int[] PartDepth = { 7, 0, 3, 5, 2, 8, 6, 4, 9, 1, 9 };

        /// <summary>A right and a left bone of the same kind; the left one mirrored unless both point the same way.</summary>
        static BoneSpec[] Pair(string kind, string parent, float angle, float length, float x = 0, bool sameWay = false)
        {
            return new[] {
                new BoneSpec(kind + "_R", parent == null ? null : parent + "_R", x, 0, angle, length),
                new BoneSpec(kind + "_L", parent == null ? null : parent + "_L", x, 0, sameWay ? angle : 180 - angle, length) };
        }

        /// <summary>Begin bones on both sides, each with an end bone at its tip.</summary>
        static BoneSpec[] Chain(float angle, float length, float endLength, bool sameWay = false)
        {
            var bones = new List<BoneSpec>(Pair("boneBeginSlot", null, angle, length, 0, sameWay));
            bones.AddRange(Pair("boneEndSlot", "boneBeginSlot", 0, endLength, length, true));
            return bones.ToArray();
        }

        static string PartPath(int id, Part.PartNames name)
        {
            return string.Format("Prefabs/Parts/Pet_{0:0000}/Part_{1}_Pet_{0:0000}_Front", id, name);
        }

        static void RegisterMonster()
        {
            foreach (Part.PartNames name in Enum.GetValues(typeof(Part.PartNames)))
            {
                // The game loads the ten parts of each pet; InHand2 is only the monster's default.
                for (int id = 1; id <= (name == Part.PartNames.InHand2 ? 1 : 2); id++)
                {
                    int partID = id;
                    Add(PartPath(id, name), () => PartPrefab(partID, name));
                }
            }
            Add("Prefabs/Monster", MonsterPrefab);
        }

        static GameObject MonsterPrefab()
        {
            GameObject root = Obj("Monster");
            Monster monster = root.AddComponent<Monster>();
            AnimationManager animation = root.AddComponent<AnimationManager>();
            animation.animator = Anim(root);
            PartManager parts = root.AddComponent<PartManager>();
            parts.transSprites = Obj("Sprites", root.transform).transform;
            parts.transBones = Obj("Bones", root.transform).transform;
            parts.transIKs = Obj("IKs", root.transform).transform;
            parts.gobjParts = new GameObject[11];
            parts.gobjPartsDefault = new GameObject[11];
            for (int i = 0; i < 11; i++) parts.gobjPartsDefault[i] = Load(PartPath(1, (Part.PartNames)i));
            root.AddComponent<BoxCollider2D>();
            root.AddComponent<Pet.Audio.Audio>();
            monster.animationManager = animation;
            monster.partManager = parts;
            monster.transFeeling = SpriteObj("Feeling", root.transform, 0, 0, 200).transform;
            return root;
        }

        /// <summary>A blank part: Sprites (one sprite on the part's first bone), Bones (its rig) and IKs.</summary>
        static GameObject PartPrefab(int id, Part.PartNames name)
        {
            GameObject root = Obj(string.Format("Part_{0}_Pet_{1:0000}_Front", name, id));
            Part part = root.AddComponent<Part>();
            part.transSprites = Obj("Sprites", root.transform).transform;
            part.transBones = Obj("Bones", root.transform).transform;
            part.transIKs = Obj("IKs", root.transform).transform;
            // The second pet's parts are a little bigger, so an evolution shows in the monster's size.
            float size = id == 1 ? 1f : 1.2f;
            var bones = new Dictionary<string, Bone2D>();
            foreach (BoneSpec spec in Rigs[name])
            {
                Transform parent = spec.parent == null ? part.transBones : bones[spec.parent].transform;
                string boneName = spec.field == "boneMonsterAnchor" ? "Monster_Anchor_DONT_MOVE" : name + "_" + spec.field.Substring(4);
                GameObject go = Obj(boneName, parent, spec.x * size, spec.y * size);
                go.transform.localRotation = Quaternion.Euler(0, 0, spec.angle);
                Bone2D bone = go.AddComponent<Bone2D>();
                bone.length = spec.length * size;
                bones[spec.field] = bone;
                typeof(Part).GetField(spec.field).SetValue(part, bone);
            }
            GameObject sprite = Obj(name + "_Sprite", part.transSprites, 0, 0, PartDepth[(int)name]);
            SpriteMeshInstance mesh = sprite.AddComponent<SpriteMeshInstance>();
            mesh.bones = new[] { bones[Rigs[name][0].field] };
            sprite.AddComponent<AnimationChangeLayer>();
            return root;
        }
    }
}
