using System.Collections.Generic;
using UnityEngine;

namespace Pet.Scene
{
    /// <summary>
    /// Loads the gameplay scene and the game and work scenes, and keeps the scenes that wait for
    /// the monster.
    /// </summary>
    public class SceneLoader : MonoBehaviour
    {
        const string SCENE_PATH = "Prefabs/Scene/";
        const string GAMEPLAY_SCENE = "GamePlayScene";
        const string GAME = "Game_";
        const string WORK = "Work_";

        public static SceneLoader Instance;

        /// <summary>
        /// The scenes waiting for the monster, in the order they appeared; the first is served
        /// first.
        /// </summary>
        public List<SceneBase> listScenes = new List<SceneBase>();

        public GameObject MainGamePlayScene { get; set; }

        Dictionary<int, GameObject> dictGames = new Dictionary<int, GameObject>();
        Dictionary<int, GameObject> dictWorks = new Dictionary<int, GameObject>();

        /// <summary>
        /// Keeps the first instance. Later copies destroy themselves.
        /// </summary>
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
        /// 載入主遊戲場景，並放上蛋
        /// </summary>
        public GameObject LoadGamePlayScene()
        {
            // Kept before the egg loads, since the egg is parented to it.
            MainGamePlayScene = Instantiate(Resources.Load(SCENE_PATH + GAMEPLAY_SCENE)) as GameObject;
            EggLoader.Instance.LoadEgg();
            return MainGamePlayScene;
        }

        /// <summary>
        /// A game scene of that id was loaded and is not destroyed yet.
        /// </summary>
        public bool GameIsCreated(int id)
        {
            GameObject gobj;
            return dictGames.TryGetValue(id, out gobj) && gobj != null;
        }

        /// <summary>
        /// A work scene of that id was loaded and is not destroyed yet.
        /// </summary>
        public bool WorkIsCreated(int id)
        {
            GameObject gobj;
            return dictWorks.TryGetValue(id, out gobj) && gobj != null;
        }

        /// <summary>
        /// 載入小遊戲場景
        /// </summary>
        public GameObject LoadGame(int id)
        {
            GameObject gobj = Instantiate(Resources.Load(SCENE_PATH + GAME + id)) as GameObject;
            dictGames[id] = gobj;
            return gobj;
        }

        /// <summary>
        /// 載入工作場景
        /// </summary>
        public GameObject LoadWork(int id)
        {
            GameObject gobj = Instantiate(Resources.Load(SCENE_PATH + WORK + id)) as GameObject;
            dictWorks[id] = gobj;
            return gobj;
        }
    }
}
