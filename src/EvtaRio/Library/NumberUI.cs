using UnityEngine;
using UnityEngine.UI;

namespace EvtaRio.Library
{
    /// <summary>
    /// Keeps a number and shows it in a Text.
    /// </summary>
    public class NumberUI : MonoBehaviour
    {
        public long number;
        public Text text;

        public void Init(long number)
        {
            this.number = number;
            text.text = number.ToString();
        }
    }
}
