using System;
using UnityEngine;
using UnityEngine.UI;
using Pet.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// The prefabs the game loads by path, built in code as Unity would load them from prefab files,
    /// with blank placeholder art; and the small builders they share with the scenes.
    /// </summary>
    public static partial class Prefabs
    {
        public static void Register()
        {
            RegisterUI();
            RegisterEffects();
            RegisterMonster();
            RegisterEgg();
            RegisterScenes();
        }

        static void Add(string path, Func<GameObject> build) { UnityHost.RegisterPrefab(path, build); }

        /// <summary>A registered prefab, as a field in a prefab or scene file references it.</summary>
        internal static GameObject Load(string path) { return Resources.Load<GameObject>(path); }

        internal static Sprite Art(int w = 64, int h = 64)
        {
            return Sprite.Create(new Texture2D(w, h), new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f));
        }

        internal static Sprite[] Arts(int count)
        {
            var sprites = new Sprite[count];
            for (int i = 0; i < count; i++) sprites[i] = Art(128, 128);
            return sprites;
        }

        /// <summary>A scene object at a local position under the parent (none for a root).</summary>
        internal static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        /// <summary>A UI object (RectTransform) at an anchored position under the parent.</summary>
        internal static GameObject UI(string name, Transform parent = null, float x = 0, float y = 0)
        {
            var go = new GameObject(name);
            RectTransform rect = go.AddComponent<RectTransform>();
            if (parent != null) rect.SetParent(parent, false);
            rect.anchoredPosition = new Vector2(x, y);
            return go;
        }

        internal static Image Img(string name, Transform parent, float x = 0, float y = 0)
        {
            Image image = UI(name, parent, x, y).AddComponent<Image>();
            image.sprite = Art();
            return image;
        }

        /// <summary>A Text label; with a textID it is set from the LocalizedText table (TextAutoSet).</summary>
        internal static Text Label(string name, Transform parent, float x = 0, float y = 0, int textID = 0)
        {
            GameObject go = UI(name, parent, x, y);
            Text label = go.AddComponent<Text>();
            if (textID != 0) go.AddComponent<TextAutoSet>().textID = textID;
            return label;
        }

        /// <summary>A Button with its Image, wired to target.method(args) as a scene file keeps it.</summary>
        internal static Button Btn(string name, Transform parent, float x, float y, Object target, string method, params object[] args)
        {
            GameObject go = UI(name, parent, x, y);
            go.AddComponent<Image>().sprite = Art(160, 80);
            Button button = go.AddComponent<Button>();
            if (target != null) UnityHost.Wire(button.onClick, target, method, args);
            return button;
        }

        internal static SpriteRenderer SpriteObj(string name, Transform parent, float x = 0, float y = 0, int sortingOrder = 0)
        {
            SpriteRenderer sprite = Obj(name, parent, x, y).AddComponent<SpriteRenderer>();
            sprite.sprite = Art();
            sprite.sortingOrder = sortingOrder;
            return sprite;
        }

        internal static Animator Anim(GameObject go)
        {
            Animator animator = go.AddComponent<Animator>();
            animator.runtimeAnimatorController = new RuntimeAnimatorController();
            return animator;
        }

        /// <summary>A hint (TeachController with its Animator); it decides in Awake whether it shows.</summary>
        internal static TeachController Hint(string name, Transform parent, TeachController.TeachType type, float x, float y, bool active = true)
        {
            bool ui = parent is RectTransform;
            GameObject go = ui ? UI(name, parent, x, y) : Obj(name, parent, x, y);
            if (ui) go.AddComponent<Image>().sprite = Art();
            else go.AddComponent<SpriteRenderer>().sprite = Art();
            TeachController teach = go.AddComponent<TeachController>();
            teach.teachType = type;
            teach.animatorThis = Anim(go);
            go.SetActive(active);
            return teach;
        }
    }
}
