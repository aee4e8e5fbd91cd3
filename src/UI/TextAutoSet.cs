/*
 * Sets the Text component on the same object, once in Start, to the localized string whose ID is
 * set in the Inspector. A language change shows after the scene reloads.
 */
using UnityEngine;
using UnityEngine.UI;
using EvtaRio.Library;
using Pet.Data;

namespace Pet.UI
{
    /// <summary>
    /// ¦Û°Ê³]©w¤å¦rªº¦a¤è
    /// </summary>
    public class TextAutoSet : MonoBehaviour
    {
        /// <summary>
        /// ³]©w¸Ó¤å¦rªºID
        /// </summary>
        public int textID;

        // Use this for initialization
        void Start()
        {
            var text = GetComponent<Text>();
            text.text = StaticBase<int, LocalizedTextData, LocalizedTextDataManager>.Instance.Find(textID).Text;
        }
    }
}
