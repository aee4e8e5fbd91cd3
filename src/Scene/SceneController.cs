using System;
using UnityEngine;
using Pet.Event;

namespace Pet.Scene
{
    /// <summary>
    /// Sits on each game and work scene: announces the scene when it appears and removes it when
    /// it winds up.
    /// </summary>
    public class SceneController : MonoBehaviour
    {
        public Action onAppear;
        public Action onWindUp;

        /// <summary>
        /// The scene appears: onAppear runs first, so the scene is queued before the monster hears
        /// of it.
        /// </summary>
        void Start()
        {
            if (onAppear != null)
            {
                onAppear();
            }

            GetComponent<SceneBase>().isLoadingDone = true;
            PetEventCenter.Notify(PetEvent.EventType.SceneDown, null);
        }

        /// <summary>
        /// Runs onWindUp, then destroys the scene.
        /// </summary>
        public void WindUp()
        {
            if (onWindUp != null)
            {
                onWindUp();
            }

            Destroy(gameObject);
        }
    }
}
