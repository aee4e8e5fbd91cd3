/*
 * Marks the button for the current language at start-up: it gets the selected sprite and its
 * Button is disabled. Buttons of other languages stay as set in the scene.
 */
using UnityEngine;
using Pet.Data;
using UnityEngine.UI;

namespace Pet.UI
{
    public class LanguageButtonUI : MonoBehaviour
    {
        public int languageState;
        public Sprite spriteSelected;

        // Use this for initialization
        void Start()
        {
            if (languageState == SettingDataDynamic.Instance.languageState)
            {
                var btn = GetComponent<Button>();
                btn.enabled = false;
                var img = GetComponent<Image>();
                img.sprite = spriteSelected;
            }
        }
    }
}
