/*
 * Shows a number at a canvas position and counts it down once per second. When the count reaches
 * zero or below, it destroys itself and then invokes the optional callback.
 */
using System;
using UnityEngine;
using EvtaRio.Library;

namespace Pet.Effect
{
    public class CountdownNumberEffect : MonoBehaviour
    {
        public NumberUI numberUI;

        int countdownSeconds;
        Action onCountdownEnd;

        public void Init(Vector2 anchoredPosition, int countdownSeconds, Action onCountdownEnd = null)
        {
            GetComponent<RectTransform>().anchoredPosition = anchoredPosition;
            this.countdownSeconds = countdownSeconds;
            this.onCountdownEnd = onCountdownEnd;
            numberUI.Init(this.countdownSeconds);

            // Drops any earlier countdown, so calling Init twice does not tick twice a second.
            CancelInvoke();
            InvokeRepeating("Countdown", 1f, 1f);
        }

        void Countdown()
        {
            // Decrements before display, so a start of 3 shows 3, 2, 1, then 0 on the final tick.
            // Destroy is deferred to frame end, so the callback still runs.
            numberUI.Init(--countdownSeconds);

            if(countdownSeconds <= 0)
            {
                Destroy(gameObject);

                if (onCountdownEnd != null)
                {
                    onCountdownEnd();
                }
            }
        }
    }
}
