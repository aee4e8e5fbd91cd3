/*
 * Moves between screens by loading UI and scene prefabs through UILoader and SceneLoader and
 * parenting them under the tagged main canvas or main scene root. Overlay screens go last among
 * the canvas children so they draw over the rest, while the gameplay UI goes first so later
 * overlays cover it. LoadGame and LoadWork create a scene only when it does not exist yet, and
 * attach callbacks that add it to SceneLoader.listScenes when it appears and record its use when
 * it winds up.
 */
using Pet.Scene;
using Pet.UI;
using UnityEngine;

namespace Pet.State
{
    public class GameStateService
    {
        public GameStateService() { }

        public static GameObject MainCanvas
        {
            get
            {
                // Looked up on every access; FindWithTag returns null when no active object has
                // the tag, so an active MainCanvas object must exist whenever a screen is opened.
                return GameObject.FindWithTag("MainCanvas");
            }
        }

        public static GameObject MainScene
        {
            get
            {
                return GameObject.FindWithTag("MainScene");
            }
        }

        /// <summary>
        /// 進入遊戲介面
        /// </summary>
        public static void ToGamePlay()
        {
            GamePlayUI gamePlayUI = UILoader.Instance.LoadGamePlayUI();
            // Passing false keeps the prefab's local layout instead of preserving its world
            // position under the new parent.
            gamePlayUI.transform.SetParent(MainCanvas.transform, false);
            gamePlayUI.gameObject.SetAsFirstSibling();
            GameObject goScene = SceneLoader.Instance.LoadGamePlayScene();
            goScene.transform.SetParent(MainScene.transform, false);
            GameState.ToGamePlayState();
        }

        public static void ToStoreUI()
        {
            StoreUI storeUI = UILoader.Instance.LoadStoreUI();
            storeUI.transform.SetParent(MainCanvas.transform, false);
            storeUI.gameObject.SetAsLastSibling();
        }

        public static void ToShareUI()
        {
            ShareInputUI shareUI = UILoader.Instance.LoadShareUI();
            shareUI.transform.SetParent(MainCanvas.transform, false);
            shareUI.gameObject.SetAsLastSibling();
        }

        public static void ToRewardUI(int rewardType, int IAPCoin = 0)
        {
            RewardUI rewardUI = UILoader.Instance.LoadRewardUI();
            rewardUI.transform.SetParent(MainCanvas.transform, false);
            rewardUI.gameObject.SetAsLastSibling();
            rewardUI.Init(rewardType, IAPCoin);
        }

        public static void ToIAPUI()
        {
            IAPUI iapUI = UILoader.Instance.LoadIAPUI();
            iapUI.transform.SetParent(MainCanvas.transform, false);
            iapUI.gameObject.SetAsLastSibling();
        }
        /// <summary>
        /// 進入小遊戲
        /// </summary>
        /// <param name="gameID"></param>
        public static bool LoadGame(int gameID)
        {
            // Returns false, and changes nothing, when a game with this id has already been
            // created.
            if (!SceneLoader.Instance.GameIsCreated(gameID))
            {
                GameObject gobj = SceneLoader.Instance.LoadGame(gameID);
                gobj.transform.SetParent(MainScene.transform, false);
                SceneController sceneController = gobj.GetComponent<SceneController>();
                // The scene joins listScenes only when it appears, not at creation.
                sceneController.onAppear = delegate
                {
                    SceneLoader.Instance.listScenes.Add(gobj.GetComponent<SceneBase>());
                };
                sceneController.onWindUp = delegate
                {
                    Data.DynamicDataService.UseGame(gameID);
                };
                return true;
            }
            return false;
        }

        /// <summary>
        /// 進入工作小遊戲
        /// </summary>
        /// <param name="workID"></param>
        public static void LoadWork(int workID)
        {
            // Same flow as LoadGame, but without reporting whether a scene was created.
            if (!SceneLoader.Instance.WorkIsCreated(workID))
            {
                GameObject gobj = SceneLoader.Instance.LoadWork(workID);
                gobj.transform.SetParent(MainScene.transform, false);
                SceneController sceneController = gobj.GetComponent<SceneController>();
                sceneController.onAppear = delegate
                {
                    SceneLoader.Instance.listScenes.Add(gobj.GetComponent<SceneBase>());
                };
                sceneController.onWindUp = delegate
                {
                    Data.DynamicDataService.UseWork(workID);
                };
            }
        }
    }
}
