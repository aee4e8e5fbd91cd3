/*
 * Scene singleton that instantiates the egg prefab from Resources under the main gameplay scene
 * object. A duplicate loader destroys its own GameObject in Awake.
 */
using UnityEngine;
using Pet.Scene;

namespace Pet
{
    public class EggLoader : MonoBehaviour
    {
        const string EGG_PATH = "Prefabs/Egg/Egg";

        public static EggLoader Instance;

        void Awake()
        {
            if (Instance != null && Instance != this)
            {
                Destroy(this.gameObject);
                return;
            }

            Instance = this;
        }

        /// <summary>
        /// 把蛋放置到主遊戲場景
        /// </summary>
        public void LoadEgg()
        {
            GameObject gobj = Instantiate(Resources.Load(EGG_PATH)) as GameObject;
            // Passing false keeps the prefab's local position relative to the scene object.
            gobj.transform.SetParent(SceneLoader.Instance.MainGamePlayScene.transform, false);

        }
    }
}
