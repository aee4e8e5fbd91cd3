using System;
using UnityEngine;
using UnityEngine.UI;

namespace EvtaRio.Library
{
    /// <summary>
    /// An on/off switch: gobjOn shows while on, gobjOff while off, and a click on its own Button
    /// flips the state.
    /// </summary>
    public class ToggleUI : MonoBehaviour
    {
        public Action<bool> onChangedState;
        public GameObject gobjOn;
        public GameObject gobjOff;

        bool state;

        void Awake()
        {
            GetComponent<Button>().onClick.AddListener(() => SetState(!state));
        }

        /// <summary>
        /// With notify false, only the shown state changes and onChangedState is not called.
        /// </summary>
        public void SetState(bool state, bool notify = true)
        {
            this.state = state;
            gobjOn.SetActive(state);
            gobjOff.SetActive(!state);

            if (notify && onChangedState != null)
            {
                onChangedState(state);
            }
        }
    }
}
