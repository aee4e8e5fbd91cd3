/*
 * Pairs each effect, egg and scene resource path with a builder through Add. The egg's builder
 * loads the countdown and the four eggshell prefabs through the same path constants that register
 * them, so their paths always match. Each game and work scene comes from ScenePrefab, which builds
 * the parts they all share: controller, start spot, backdrop and hint. A small callback per scene
 * then fills in that controller's own fields, and a null callback adds nothing more.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Anima2D;
using EvtaRio.Library;
using Pet;
using Pet.Effect;
using Pet.Scene;
using Pet.UI;

namespace Example
{
    /// <summary>The effects, the egg, the gameplay backdrop and the game and work scenes.</summary>
    public static partial class Prefabs
    {
        /// <summary>
        /// Used both to register the countdown and for the egg's Load call, so the two can't drift
        /// apart.
        /// </summary>
        const string CountdownPath = "Prefabs/Effect/CountdownNumberEffect";
        const string EggshellPath = "Prefabs/Egg/Eggshell_";
        /// <summary>
        /// Sets both how many shell prefabs are registered (Eggshell_1 .. Eggshell_4) and the size
        /// of the egg effect's shell array.
        /// </summary>
        const int Eggshells = 4;

        static void RegisterEffects()
        {
            Add(CountdownPath, CountdownPrefab);
            Add("Prefabs/Effect/MoneyEffect", MoneyPrefab);
        }

        static void RegisterEgg()
        {
            for (int i = 1; i <= Eggshells; i++)
            {
                // The name is copied per pass because the lambda runs later. Built from i itself,
                // every shell would read i's value after the loop, 5, and be named Eggshell_5.
                string name = "Eggshell_" + i;
                Add(EggshellPath + i, () => EggshellPrefab(name));
            }
            Add("Prefabs/Egg/Egg", EggPrefab);
        }

        static void RegisterScenes()
        {
            Add("Prefabs/Scene/GamePlayScene", () => { GameObject go = Obj("GamePlayScene"); SpriteObj("Background", go.transform, 0, 0, -100); return go; });
            // Game_10 puts its start spot and backdrop at x 1.5, where the work scenes use -1.5.
            // It is also the only scene here that sets isMiniGame.
            Add("Prefabs/Scene/Game_10", () => ScenePrefab<Game_10_Controller>("Game_10", 1.5f, (s, t, back) => { s.spriteBack = back; s.isMiniGame = true; }));
            Add("Prefabs/Scene/Work_4", () => ScenePrefab<Work_4_Controller>("Work_4", -1.5f, (s, t, back) => { s.spriteBack = back; s.transMonsterAnimationObject = Prop("Tool", t); }));
            Add("Prefabs/Scene/Work_5", () => ScenePrefab<Work_5_Controller>("Work_5", -1.5f, (s, t, back) => { s.spriteChair = SpriteObj("Chair", t, -1.5f, -1.5f, 20); }));
            Add("Prefabs/Scene/Work_6", () => ScenePrefab<Work_6_Controller>("Work_6", -1.5f, (s, t, back) => { s.transMonsterAnimationObject = Prop("Tool", t); }));
            // Null fields: Work_7 gets only the parts ScenePrefab builds for every scene.
            Add("Prefabs/Scene/Work_7", () => ScenePrefab<Work_7_Controller>("Work_7", -1.5f, null));
            Add("Prefabs/Scene/Work_8", () => ScenePrefab<Work_8_Controller>("Work_8", -1.5f, (s, t, back) => { s.transHat = Prop("Hat", t); s.transRoundSpade = Prop("RoundSpade", t); }));
            Add("Prefabs/Scene/Work_9", () => ScenePrefab<Work_9_Controller>("Work_9", -1.5f, null));
        }

        /// <summary>A number that counts down on the canvas (CountdownNumberEffect over a NumberUI on a Text).</summary>
        static GameObject CountdownPrefab()
        {
            GameObject go = UI("CountdownNumberEffect");
            NumberUI number = go.AddComponent<NumberUI>();
            // The Text sits on the same object as the NumberUI that drives it. The NumberUI is
            // wired into the countdown effect before the prefab is returned.
            number.text = go.AddComponent<Text>();
            go.AddComponent<CountdownNumberEffect>().numberUI = number;
            return go;
        }

        /// <summary>A coin that flies on a curve to the money label, then pays.</summary>
        static GameObject MoneyPrefab()
        {
            GameObject go = Obj("MoneyEffect");
            TrailMoveEffect trail = go.AddComponent<TrailMoveEffect>();
            trail.targetPosition = new Vector3(-2f, 4.5f, 0f);
            trail.speed = 15f;
            // The curve is 0 at both ends and 1 halfway through.
            trail.curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
            trail.height = -30f;
            // The Coin sprite child is the only object in gobjDisables.
            trail.gobjDisables = new[] { SpriteObj("Coin", go.transform, 0, 0, 250).gameObject };
            return go;
        }

        static GameObject EggshellPrefab(string name)
        {
            // A null parent makes each shell a root object rather than a child of the egg.
            SpriteRenderer shell = SpriteObj(name, null, 0, 0, 150);
            shell.sharedMaterial = new Material();
            GameObject go = shell.gameObject;
            go.AddComponent<Rigidbody>();
            go.AddComponent<MeshCollider>().enabled = false;
            go.AddComponent<EggParticle>();
            return go;
        }

        /// <summary>The egg at (0, -1): six hit areas on its body, the shells it throws, its colour and the touch hint.</summary>
        static GameObject EggPrefab()
        {
            GameObject root = Obj("Egg", null, 0, -1);
            Egg egg = root.AddComponent<Egg>();
            Animator animator = Anim(root);
            // Loaded by path, so the countdown prefab has to be registered under CountdownPath, as
            // RegisterEffects does.
            egg.gobjNumberUI = Load(CountdownPath);
            egg.transEggPosition = Obj("EggPosition", root.transform).transform;
            EggEffectController effect = Obj("EggEffect", root.transform).AddComponent<EggEffectController>();
            effect.gobjEggshell = new GameObject[Eggshells];
            // Fills slot i from Eggshell_(i+1), so slot 0 holds Eggshell_1 and slot 3 holds
            // Eggshell_4.
            for (int i = 0; i < Eggshells; i++) effect.gobjEggshell[i] = Load(EggshellPath + (i + 1));
            egg.eggEffectController = effect;
            EggColorController color = root.AddComponent<EggColorController>();
            color.eggEffectController = effect;
            color.spriteEgg = Obj("EggSprite", egg.transEggPosition).AddComponent<SpriteMeshInstance>();
            for (int i = 1; i <= 6; i++)
            {
                // Integer division puts the six areas in two columns and three rows. i=1 lands at
                // (-0.3, 0.6), i=2 at (0.3, 0.6), i=3 at (-0.3, 0) and i=6 at (0.3, -0.6). The 0.6
                // squares set 0.6 apart touch edge to edge.
                GameObject area = Obj("EggHit_" + i, egg.transEggPosition, i % 2 == 1 ? -0.3f : 0.3f, 0.6f - 0.6f * ((i - 1) / 2));
                EggHitController hit = area.AddComponent<EggHitController>();
                // All six areas share the egg's one animator and one effect controller.
                hit.animatorEgg = animator;
                hit.eggEffectController = effect;
                area.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
            }
            Hint("TeachTouch", root.transform, TeachController.TeachType.Touch, 0.8f, 0.6f);
            return root;
        }

        /// <summary>
        /// A game or work scene: SceneController and its controller, the backdrop, the spot where the monster
        /// stops, and the hint of its kind; fields sets the controller's own fields.
        /// </summary>
        static GameObject ScenePrefab<T>(string name, float x, Action<T, Transform, SpriteRenderer> fields) where T : SceneBase
        {
            GameObject root = Obj(name);
            root.AddComponent<SceneController>();
            T scene = root.AddComponent<T>();
            scene.transStartPosition = Obj("StartPosition", root.transform, x, -1.5f).transform;
            SpriteRenderer back = SpriteObj("Back", root.transform, x, -1f, 10);
            // The kind follows the name's prefix: "Game_10" gets the Game hint and every "Work_"
            // name gets the Work hint.
            TeachController.TeachType hint = name.StartsWith("Game") ? TeachController.TeachType.Game : TeachController.TeachType.Work;
            Hint("Teach" + hint, root.transform, hint, x, 0.5f);
            // Runs last, so the callback can use the finished root transform and the Back sprite.
            if (fields != null) fields(scene, root.transform, back);
            return root;
        }

        /// <summary>A prop the monster holds while it works.</summary>
        static Transform Prop(string name, Transform parent)
        {
            // Placed at (-1.5, -1.5), the same spot as a work scene's StartPosition.
            return SpriteObj(name, parent, -1.5f, -1.5f, 30).transform;
        }
    }
}
