/*
 * Registers builders for the LOGO and Main scenes that create their objects in code, using the
 * Prefabs helpers imported statically. Main creates one root object per loader or service
 * component, then the tagged MainScene and MainCanvas roots, and fills the canvas with the top
 * bar, the menu and the loading UI. The top bar's Share button calls the ShareTool created earlier
 * in the same build.
 */
using UnityEngine;
using UnityEngine.UI;
using EvtaRio.Library;
using Pet;
using Pet.AD;
using Pet.Audio;
using Pet.Data;
using Pet.Effect;
using Pet.IAP;
using Pet.Scene;
using Pet.UI;
using static Example.Prefabs;

namespace Example
{
    /// <summary>The LOGO and Main scenes, as Unity would load them from the scene files.</summary>
    public static class Scenes
    {
        public static void Register()
        {
            UnityHost.RegisterScene("LOGO", BuildLogo);
            UnityHost.RegisterScene("Main", BuildMain);
        }

        static void MainCamera()
        {
            GameObject go = Obj("Main Camera", null, 0, 0, -10);
            // Camera.main looks up the camera by this tag, so without it Camera.main would find
            // nothing.
            go.tag = "MainCamera";
            go.AddComponent<Camera>();
        }

        /// <summary>The logo plays once; its AnimationEnd loads Main.</summary>
        static void BuildLogo()
        {
            MainCamera();
            GameObject logo = Obj("LOGO");
            logo.AddComponent<SpriteRenderer>().sprite = Art(512, 256);
            logo.AddComponent<LOGO>();
            // Starts the state named LOGO on layer 0 from its beginning (normalized time 0).
            Anim(logo).Play("LOGO", 0, 0f);
        }

        /// <summary>The loaders and services first (Start runs in creation order), then MainScene and MainCanvas.</summary>
        static void BuildMain()
        {
            MainCamera();
            One<PetSystem>();
            One<StaticDataLoader>();
            One<DynamicDataLoader>();
            One<AudioLoader>();
            AudioManager audio = One<AudioManager>();
            // Both sources are children of the AudioManager object; the two clips are mono and one
            // sample long at 44100 Hz.
            audio.audioSound = Obj("AudioSound", audio.transform).AddComponent<AudioSource>();
            audio.audioMusic = Obj("AudioMusic", audio.transform).AddComponent<AudioSource>();
            audio.audioMusics = new[] { AudioClip.Create("Music_1", 1, 1, 44100, false), AudioClip.Create("Music_2", 1, 1, 44100, false) };
            One<UILoader>();
            One<SceneLoader>();
            One<EggLoader>();
            One<MonsterLoader>();
            One<EffectLoader>();
            One<ADLoader>();
            One<ADStateController>();
            One<IAPLoader>();
            ShareTool share = One<ShareTool>();
            One<NowMonsterLife>();

            Obj("MainScene").tag = "MainScene";
            GameObject canvas = UI("MainCanvas");
            canvas.tag = "MainCanvas";
            // The ShareTool is passed in so the Share button in the money window is wired to its
            // OnClickShare.
            TopStay(canvas.transform, share);
            Menu(canvas.transform);
            // Created last, so it is the canvas's last sibling and draws above the top bar and the
            // menu.
            UI("LoadingUI", canvas.transform).AddComponent<LoadingUI>();
        }

        static T One<T>() where T : Component
        {
            // The object is a parentless root at the origin, named after the type; for example,
            // One<AudioManager>() makes an object called "AudioManager".
            return Obj(typeof(T).Name).AddComponent<T>();
        }

        /// <summary>The money label, the music and sound switches and the hidden coin-shop and share window.</summary>
        static void TopStay(Transform canvas, ShareTool share)
        {
            GameObject go = UI("TopStayUI", canvas, 0, 576);
            TopStayUI top = go.AddComponent<TopStayUI>();
            top.textMoney = Label("MoneyLabel", go.transform, -256, 0);
            top.toggleMusic = Toggle("Music", go.transform, 200);
            top.toggleAudio = Toggle("Sound", go.transform, 300);
            // This keeps the registered prefab loaded by path, not an instance of it.
            top.gobjSpendMoney = Load(SpendMoneyPath);
            GameObject window = UI("MoneyWindow", go.transform, 0, -80);
            Btn("Money", window.transform, -200, 0, top, "OnClickMoney");
            Btn("Share", window.transform, 200, 0, share, "OnClickShare");
            // The window is hidden only after its buttons are built under it.
            window.SetActive(false);
            top.gobjMoneyWindow = window;
        }

        /// <summary>A switch: its own Button flips it (ToggleUI listens to it); On shows while on, Off while off.</summary>
        static ToggleUI Toggle(string name, Transform parent, float x)
        {
            // A null target means Btn wires no click handler. The Button is added before ToggleUI,
            // so ToggleUI's Awake finds it and adds the flip listener.
            Button button = Btn(name, parent, x, 0, null, null);
            ToggleUI toggle = button.gameObject.AddComponent<ToggleUI>();
            toggle.gobjOn = Img("On", button.transform).gameObject;
            toggle.gobjOff = Img("Off", button.transform).gameObject;
            toggle.gobjOff.SetActive(false);
            return toggle;
        }

        /// <summary>The menu: Play and the three language buttons (0 English, 1 Traditional, 2 Simplified Chinese).</summary>
        static void Menu(Transform canvas)
        {
            GameObject go = UI("MenuUI", canvas);
            MenuUI menu = go.AddComponent<MenuUI>();
            Anim(go);
            Button play = Btn("Play", go.transform, 0, -200, menu, "OnClickPlay");
            play.gameObject.AddComponent<ButtonEffect>().effectType = ButtonEffect.ButtonEffectType.Scale;
            Label("Label", play.transform, 0, 0, 110001);
            GameObject languages = UI("LanguageButtons", go.transform, 0, -400);
            string[] names = { "English", "TraditionalChinese", "SimplifiedChinese" };
            for (int i = 0; i < names.Length; i++)
            {
                // Buttons are spaced 200 apart: i = 0, 1 and 2 give x = -200, 0 and 200. Each
                // passes its index i to OnClickLanguage, the same value stored in languageState.
                LanguageButtonUI language = Btn(names[i], languages.transform, -200 + 200 * i, 0, menu, "OnClickLanguage", i).gameObject.AddComponent<LanguageButtonUI>();
                language.languageState = i;
                language.spriteSelected = Art(160, 80);
            }
            menu.gobjLanguageButtons = languages;
        }
    }
}
