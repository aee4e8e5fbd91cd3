using System.Globalization;

using UnityEngine;

namespace EvtaRio.Library
{
    /// <summary>
    /// Storage helpers over PlayerPrefs. Every Set and Delete saves at once. A bool is kept as the
    /// int 1 or 0, a long as invariant text, and a colour as four floats under key_R, _G, _B, _A.
    /// </summary>
    public class DynamicBase
    {
        const string RED = "_R";
        const string GREEN = "_G";
        const string BLUE = "_B";
        const string ALPHA = "_A";

        protected int GetInt(string key, int defaultValue = 0)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        protected bool GetBool(string key, bool defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
        }

        /// <summary>
        /// A missing key, or text that is no number, gives the default.
        /// </summary>
        protected long GetLong(string key, long defaultValue)
        {
            long value;
            if (long.TryParse(PlayerPrefs.GetString(key, string.Empty), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return defaultValue;
        }

        /// <summary>
        /// Each channel missing from storage takes the default's channel.
        /// </summary>
        protected Color GetColor(string key, Color defaultValue)
        {
            return new Color(
                PlayerPrefs.GetFloat(key + RED, defaultValue.r),
                PlayerPrefs.GetFloat(key + GREEN, defaultValue.g),
                PlayerPrefs.GetFloat(key + BLUE, defaultValue.b),
                PlayerPrefs.GetFloat(key + ALPHA, defaultValue.a));
        }

        protected void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }

        protected void SetBool(string key, bool value)
        {
            SetInt(key, value ? 1 : 0);
        }

        protected void SetLong(string key, long value)
        {
            PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture));
            PlayerPrefs.Save();
        }

        protected void SetColor(string key, Color value)
        {
            PlayerPrefs.SetFloat(key + RED, value.r);
            PlayerPrefs.SetFloat(key + GREEN, value.g);
            PlayerPrefs.SetFloat(key + BLUE, value.b);
            PlayerPrefs.SetFloat(key + ALPHA, value.a);
            PlayerPrefs.Save();
        }

        protected void DeleteKey(string key)
        {
            PlayerPrefs.DeleteKey(key);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Deletes the four channel keys of the colour.
        /// </summary>
        protected void DeleteColorKey(string key)
        {
            PlayerPrefs.DeleteKey(key + RED);
            PlayerPrefs.DeleteKey(key + GREEN);
            PlayerPrefs.DeleteKey(key + BLUE);
            PlayerPrefs.DeleteKey(key + ALPHA);
            PlayerPrefs.Save();
        }
    }
}
