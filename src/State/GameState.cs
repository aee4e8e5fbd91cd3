/*
 * Holds the game's current mode in one static field, with read-only checks for three of its
 * values. ToGamePlayState and ToMiniGameState also show or hide the main gameplay UI, while
 * ToMiniGameState and ToSceneState set the same Scene value and differ only in that.
 */
namespace Pet.State
{
    public class GameState
    {
        public enum State
        {
            Default,
            Menu,
            GamePlay,
            Scene,
        }

        /// <summary>
        /// Starts at Default, which no transition method sets again.
        /// </summary>
        public static State _State = State.Default;

        public static bool IsMenu
        {
            get
            {
                return _State == State.Menu;
            }
        }

        public static bool IsGamePlay
        {
            get
            {
                return _State == State.GamePlay;
            }
        }

        public static bool IsScene
        {
            get
            {
                return _State == State.Scene;
            }
        }

        public static void ToMenuState()
        {
            _State = State.Menu;
        }

        public static void ToGamePlayState()
        {
            UI.UILoader.Instance.MainGamePlayUI.gameObject.SetActive(true);
            _State = State.GamePlay;
        }

        public static void ToMiniGameState()
        {
            UI.UILoader.Instance.MainGamePlayUI.gameObject.SetActive(false);
            _State = State.Scene;
        }
        public static void ToSceneState()
        {
            _State = State.Scene;
        }
        public GameState() { }
    }
}
