namespace Pet.Event
{
    public class PetEvent
    {
        public enum EventType
        {
            /// <summary>
            /// 主頁面到遊戲頁面
            /// </summary>
            MenuToGamePlay,
            /// <summary>
            /// 金錢改變了
            /// </summary>
            ChangedMoney,
            /// <summary>
            /// 改變音效開關
            /// </summary>
            ChangedAudio,
            /// <summary>
            /// 改變音樂開關
            /// </summary>
            ChangedMusic,
            /// <summary>
            /// 怪物組合改變了
            /// </summary>
            MonsterPartChanged,
            /// <summary>
            /// 更改食物參數
            /// </summary>
            FoodDown,
            /// <summary>
            /// 更改場景參數
            /// </summary>
            SceneDown,
            /// <summary>
            /// 技能更改
            /// </summary>
            SkillUpgrade,
            /// <summary>
            /// 怪物生成
            /// </summary>
            CreateMonster,
        }
    }
}
