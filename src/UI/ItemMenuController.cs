/*
 * Builds the horizontal strip of food, game or work items from the static data tables and handles
 * the drop of a picked item. Init clears the grid, sets the category icon and creates one ItemUI
 * per table row. It then freezes the layout: the grid is enabled while items are added, and a
 * tenth of a second later the content width is fixed from the grid's preferred width and the grid
 * is switched off. Picking an item spawns a SelectedItem that the player drags. Its drop buys
 * food, starts a game or loads work, according to nowItemType.
 */
using UnityEngine;
using UnityEngine.UI;
using EvtaRio.Library;
using Pet.Data;
using Pet.State;

namespace Pet.UI
{
    public class ItemMenuController : MonoBehaviour
    {
        public enum ItemType
        {
            Food,
            Game,
            Work,
        }
        #region ¶Ü¶¡§Î¦C
        private const string ICON_PARENT_PATH = "Images/UI/";

        /// <summary>
        /// Sprites are matched to table rows by position. A missing or null entry falls back to
        /// element 0, so each array needs at least one element.
        /// </summary>
        public Sprite[] spritesFood = new Sprite[0];
        public Sprite[] spritesGame = new Sprite[0];
        public Sprite[] spritesWork = new Sprite[0];
        /// <summary>
        /// ¹Ï¥Ü¹Ï
        /// </summary>
        public Sprite[] spritesIcon = new Sprite[3];
        #endregion

        #region ª«¥ó
        public GameObject gobjItemUI;
        public GameObject gobjSelectedUI;
        /// <summary>
        /// ÃþÀ«¹Ï
        /// </summary>
        public Image imgTypeIcon;
        public GridLayoutGroup gridLayoutGroup_Item;
        /// <summary>
        /// §_¨S¿ú¼Æ°Ê«e
        /// </summary>
        public Animator animatorNoMoney;
        public GameObject gobjTipBack;
        public GameObject gobjTipNext;
        #endregion

        /// <summary>
        /// Set in Init before any item is created, because CreateItemUI and the drop handler read
        /// it to pick text offsets, sprites and actions.
        /// </summary>
        private ItemType nowItemType;
        private ScrollRect scrollRectThis;

        private void Awake()
        {
            scrollRectThis = GetComponent<ScrollRect>();
        }

        /// <summary>
        /// ³]©w®E¾¹¨ì¹ês¡M©I¦s¤p¹Ï¡BÄò¦¡¼Ò¦¡ª«¥ó¡BÅý¶µ¥Ø©ñ¤J®E¾¹ 
        /// </summary>
        public void Init(ItemType itemType)
        {
            // Destroy is deferred to the end of the frame, so the old items still sit in the grid
            // while the new ones are added. They are gone before DelayCloseItemGroup measures the
            // grid.
            foreach (Transform item in gridLayoutGroup_Item.transform)
            {
                Destroy(item.gameObject);
            }
            nowItemType = itemType;
            ResetTypeIcon(itemType);
            BeginItemGroup();
            switch (itemType)
            {
                case ItemType.Food:
                    SwitchToFoodMode();
                    break;
                case ItemType.Game:
                    SwitchToGameMode();
                    break;
                case ItemType.Work:
                    SwitchToWorkMode();
                    break;
                default:
                    break;
            }
            EndItemGroup();
        }

        /// <summary>
        /// °Ê§@¨Ì·Ó ÅÜ§ó¹Ï¥Üªº¤j¤p©Mtip ¦}¹ï¤U§ô
        /// </summary>
        /// <param name="value"></param>
        public void CheckTipShowState(Vector2 value)
        {
            // Reads the scroll rect's own position rather than the argument. Back shows from 0.4
            // on and Next below 0.95, so between 0.4 and 0.95 both show.
            gobjTipBack.SetActive(scrollRectThis.normalizedPosition.x < 0.4f ? false : true);
            gobjTipNext.SetActive(scrollRectThis.normalizedPosition.x < 0.95f);
        }

        #region ÅÜ§ó¹ïÀ³ª««~¦C¦í¸m ¹Ï¥Ü»PÃþ¨î
        /// <summary>
        /// ­·¨s¸òBtn±µ¤W
        /// </summary>
        /// <param name="itemType"></param>
        private void ResetTypeIcon(ItemType itemType)
        {
            imgTypeIcon.sprite = spritesIcon[(int)itemType];
            imgTypeIcon.SetNativeSize();
        }

        /// <summary>
        /// ¥´ª««~¼Ò¦¡¶}©l¡]­}®ð¡^
        /// </summary>
        private void SwitchToFoodMode()
        {
            FoodListData[] foodListDatas = StaticBase<int, FoodListData, FoodListDataManager>.Instance.ToArray();
            for (int i = 0; i < foodListDatas.Length; i++)
            {
                CreateItemUI(foodListDatas[i].ID, GetSprite(i, spritesFood));
            }
        }
        /// <summary>
        /// ¥´ª««~¼Ò¦¡¶}©l¡]²¾°Ê¡^ 
        /// </summary>
        private void SwitchToGameMode()
        {
            GameListData[] gameListDatas = StaticBase<int, GameListData, GameListDataManager>.Instance.ToArray();
            for (int i = 0; i < gameListDatas.Length; i++)
            {
                CreateItemUI(gameListDatas[i].ID, GetSprite(i, spritesGame));
            }
        }
        /// <summary>
        /// ¥´ª««~¼Ò¦¡¶}©l¡]¥î²z¡^
        /// </summary>
        private void SwitchToWorkMode()
        {
            WorkListData[] workListDatas = StaticBase<int, WorkListData, WorkListDataManager>.Instance.ToArray();
            for (int i = 0; i < workListDatas.Length; i++)
            {
                CreateItemUI(workListDatas[i].ID, GetSprite(i, spritesWork));
            }
        }

        /// <summary>
        /// ¨ú±o¹Ï¥Ü¹Ï
        /// </summary>
        /// <returns></returns>
        private Sprite GetSprite(int index, Sprite[] sprites)
        {
            Sprite sprite = null;
            // Example: index 4 with a 3-element array, or a null slot, returns sprites[0].
            if(sprites.Length > index && sprites[index] != null)
            {
                sprite = sprites[index];
            }
            else
            {
                sprite = sprites[0];
            }
            return sprite;
        }

        private void CreateItemUI(int id, Sprite sprite)
        {
            GameObject gobjItem = Instantiate(gobjItemUI);
            gobjItem.transform.SetParent(this.gridLayoutGroup_Item.transform, false);
            int textID = id;
            // Offsets the ID by category before handing it to the item: food ID 3 becomes 30003,
            // game ID 3 becomes 20003 and work ID 3 becomes 10003.
            textID += nowItemType == ItemType.Food ? 30000 : (nowItemType == ItemType.Game ? 20000 : 10000);
            ItemUI itemUI = gobjItem.GetComponent<ItemUI>();
            itemUI.Init(id, textID, sprite, scrollRectThis);
            itemUI.onSelected = OnSelectedItemUI;
        }

        private void OnSelectedItemUI(int id)
        {
            Sprite sprite = null;
            switch (nowItemType)
            {
                case ItemType.Food:
                    // Uses the ID minus one as the sprite index. This lines up with the creation
                    // order in the Switch methods when table IDs run 1, 2, 3 in array order, so ID
                    // 1 takes sprite 0.
                    sprite = GetSprite(id - 1, spritesFood);
                    break;
                case ItemType.Game:
                    sprite = GetSprite(id - 1, spritesGame);
                    break;
                case ItemType.Work:
                    sprite = GetSprite(id - 1,spritesWork);
                    break;
                default:
                    break;
            }
            // The selected copy is instantiated without a parent and wired to OnItemDragDown for
            // its drop.
            SelectedItem selectedItem = Instantiate(gobjSelectedUI).GetComponent<SelectedItem>();
            selectedItem.Init(id, sprite);
            selectedItem.onDragDown = OnItemDragDown;
        }

        private void OnItemDragDown(SelectedItem ui)
        {
            // Food and game drops check the balance against the row price, and a balance equal to
            // the price is enough.
            if (nowItemType == ItemType.Food)
            {
                // When money is short, the dragged copy is destroyed here and the no-money
                // animation restarts from frame 0.
                if (PlayerDataDynamic.Instance.money < StaticBase<int, FoodListData, FoodListDataManager>.Instance.Find(ui.id).Money)
                {
                    animatorNoMoney.Play("NoMoney", 0, 0);
                    Destroy(ui.gameObject);
                    return;
                }
                else
                {
                    // A paid food drop returns before the Destroy at the end. The dragged copy
                    // therefore stays in the scene, tagged Food, after BuyFood and the FoodDown
                    // event.
                    ui.tag = "Food";
                    DynamicDataService.BuyFood(ui.id);
                    EvtaRio.Library.EventCenter<Event.PetEvent.EventType, object>.Notify(Event.PetEvent.EventType.FoodDown, null);
                    return;
                }
            }
            else if (nowItemType == ItemType.Game)
            {
                if (PlayerDataDynamic.Instance.money < StaticBase<int, GameListData, GameListDataManager>.Instance.Find(ui.id).Money)
                {
                    animatorNoMoney.Play("NoMoney", 0, 0);
                }
                else
                {
                    // Money is deducted only when LoadGame reports true. In every game case the
                    // dragged copy is destroyed below.
                    if (GameStateService.LoadGame(ui.id))
                    {
                        DynamicDataService.BuyGame(ui.id);
                    }
                }
            }
            else if (nowItemType == ItemType.Work)
            {
                // Work has no price check.
                GameStateService.LoadWork(ui.id);
            }
            Destroy(ui.gameObject);
        }
        #endregion

        #region ending effect
        /// <summary>
        /// §P©w¼Æ¶q»PªÅ¶¡¦³µL§¹¦¨°Ê§@
        /// ª«¥óÅÞ¿è GridLayoutGroup->LayoutElement->ContentSizeFitter->ScrollRect
        /// ScrollRect§¹¦¨¤§«á¡AÅ¥¨Æ¥ó¤U¨Ó¡GScrollRect:Constant scroll position -> disable GridLayoutGroup...°Ê§@
        /// </summary>
        private void BeginItemGroup()
        {
            gridLayoutGroup_Item.enabled = true;
        }

        private void EndItemGroup()
        {
            // Resets the scroll to its start, 5 units left, and stops any leftover inertia.
            scrollRectThis.content.anchoredPosition = new Vector2(-5, 0);
            scrollRectThis.StopMovement();
            // The delay lets the grid lay out the new items before its preferred width is read.
            Invoke("DelayCloseItemGroup", 0.1f);
        }

        private void DelayCloseItemGroup()
        {
            Vector2 vTemp = scrollRectThis.content.sizeDelta;
            // Adds 345 units past the grid's preferred width. With the grid then disabled, the
            // content keeps this width and the items keep the positions the grid gave them.
            vTemp.x = gridLayoutGroup_Item.preferredWidth + 345;
            scrollRectThis.content.sizeDelta = vTemp;
            gridLayoutGroup_Item.enabled = false;
        }
        #endregion
    }
}
