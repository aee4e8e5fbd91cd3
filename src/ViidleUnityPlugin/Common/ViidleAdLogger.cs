/*
 * Filters the Viidle plugin's log output by level before passing it to Unity's Debug log, warning
 * and error calls.
 */
using UnityEngine;

namespace ViidleUnityPlugin.Common
{
    public class ViidleAdLogger
    {
        public enum ViidleAdLogLevel
        {
            Debug = 0,
            Warn = 1,
            Error = 2,
            None = int.MaxValue
        }

        /// <summary>
        /// Defaults to None, whose value is above every real level, so nothing is logged until
        /// LogLevel is set; the property has a setter and no getter.
        /// </summary>
        private static ViidleAdLogLevel s_LogLevel = ViidleAdLogLevel.None;
        public static ViidleAdLogLevel LogLevel
        {
            set
            {
                s_LogLevel = value;
            }
        }

        /// <summary>
        /// These are internal, so only code in the same assembly can log through them.
        /// </summary>
        internal static void D(string format, params object[] args)
        {
            Log(ViidleAdLogLevel.Debug, format, args);
        }

        internal static void W(string format, params object[] args)
        {
            Log(ViidleAdLogLevel.Warn, format, args);
        }

        internal static void E(string format, params object[] args)
        {
            Log(ViidleAdLogLevel.Error, format, args);
        }

        private static void Log(ViidleAdLogLevel level, string format, params object[] args)
        {
            // Lower levels are dropped: with the level set to Warn, W and E messages print and D
            // messages do not.
            if (level >= s_LogLevel)
            {
                switch (level)
                {
                    case ViidleAdLogLevel.Debug:
                        Debug.LogFormat(format, args);
                        break;
                    case ViidleAdLogLevel.Warn:
                        Debug.LogWarningFormat(format, args);
                        break;
                    case ViidleAdLogLevel.Error:
                        Debug.LogErrorFormat(format, args);
                        break;
                }
            }
        }
    }
}
