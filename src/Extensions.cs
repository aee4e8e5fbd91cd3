using System;
using System.Globalization;
using UnityEngine;

namespace Pet
{
    /// <summary>
    /// Extension helpers used across the game. Text is read in the invariant culture, and text
    /// that is no number gives 0.
    /// </summary>
    public static class Extensions
    {
        public static int ToInt(this string text)
        {
            int value;
            int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            return value;
        }

        public static float ToFloat(this string text)
        {
            float value;
            float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            return value;
        }

        public static long ToLong(this string text)
        {
            long value;
            long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            return value;
        }

        /// <summary>
        /// Whole seconds from 1970-01-01 to the DateTime as given, with no time zone change.
        /// </summary>
        public static long TotalSeconds(this DateTime dateTime)
        {
            return (long)(dateTime - new DateTime(1970, 1, 1)).TotalSeconds;
        }

        /// <summary>
        /// Sets the layer of the object and of every object below it.
        /// </summary>
        public static void SetLayerRecursively(this GameObject gameObject, int layer)
        {
            gameObject.layer = layer;
            foreach (Transform child in gameObject.transform)
            {
                child.gameObject.SetLayerRecursively(layer);
            }
        }

        public static void SetLocalPosition_X(this Transform transform, float x)
        {
            Vector3 localPosition = transform.localPosition;
            localPosition.x = x;
            transform.localPosition = localPosition;
        }

        public static void SetAsFirstSibling(this GameObject gameObject)
        {
            gameObject.transform.SetAsFirstSibling();
        }

        public static void SetAsLastSibling(this GameObject gameObject)
        {
            gameObject.transform.SetAsLastSibling();
        }
    }
}

// Imported by some files, with nothing in them used; they only have to exist.
namespace EvtaRio.Common { }
namespace Pet.Utility { }
