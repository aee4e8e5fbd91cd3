/*
 * Registers the UI prefabs: the gameplay bar with its item strip, the strip's two templates, the
 * store, share, reward and purchase panels, and the spend-money effect. Each button is tied to a
 * handler on its own panel's controller by method name, and some pass an int such as a tab index,
 * skill type or pack number. The gameplay bar's strip loads the item templates through the same
 * internal path constants that register them. The store builds one row per SkillItemType value,
 * and the purchase panel builds one row per entry of Packs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Pet;
using Pet.Data;
using Pet.Effect;
using Pet.UI;

namespace Example
{
    /// <summary>The UI prefabs (Prefabs/UI/...), the item strip's templates and the spend-money effect.</summary>
    public static partial class Prefabs
    {
        /// <summary>
        /// Internal so other files of the assembly can reach these paths too.
        /// </summary>
        internal const string ItemUIPath = "Prefabs/UI/ItemUI";
        internal const string SelectedItemPath = "Prefabs/UI/SelectedItem";
        internal const string SpendMoneyPath = "Prefabs/Effect/SpendMoneyEffect";
        /// <summary>
        /// Each value is used three ways: in the pack's object name, as its IAPID and as its Buy
        /// button's argument.
        /// </summary>
        static readonly int[] Packs = { 30, 90, 150, 300, 450, 900 };

        static void RegisterUI()
        {
            Add("Prefabs/UI/GamePlayUI", GamePlayUIPrefab);
            Add(ItemUIPath, ItemUITemplate);
            Add(SelectedItemPath, SelectedItemTemplate);
            Add(SpendMoneyPath, () => { GameObject go = UI("SpendMoneyEffect"); go.AddComponent<Image>().sprite = Art(); go.AddComponent<SpendMoneyEffect>(); Anim(go); return go; });
            Add("Prefabs/UI/StoreUI", StoreUIPrefab);
            Add("Prefabs/UI/ShareInputUI", ShareInputUIPrefab);
            Add("Prefabs/UI/RewardUI", RewardUIPrefab);
            Add("Prefabs/UI/IAPUI", IAPUIPrefab);
        }

        static GameObject GamePlayUIPrefab()
        {
            GameObject root = UI("GamePlayUI");
            Transform t = root.transform;
            GamePlayUI ui = root.AddComponent<GamePlayUI>();
            string[] tabs = { "Food", "Game", "Work" };
            for (int i = 0; i < tabs.Length; i++)
            {
                // Tab i passes i to OnClickChangeItemMenu, at x -250, -90 and 70. The imgButton
                // and imgButtonIcon arrays need at least three slots.
                Button tab = Btn(tabs[i], t, -250 + 160 * i, -400, ui, "OnClickChangeItemMenu", i);
                ui.imgButton[i] = tab.GetComponent<Image>();
                ui.imgButtonIcon[i] = Img("Icon", tab.transform, 0, 10);
                // The label IDs run 110003, 110004 and 110005 for Food, Game and Work.
                Label("Label", tab.transform, 0, -25, 110003 + i);
            }
            Label("Label", Btn("Store", t, 250, -400, ui, "OnClickStore").transform, 0, -25, 110002);
            ui.gobjAD = Btn("AD", t, 280, 420, ui, "OnClickAD").gameObject;
            ui.gobjAD.AddComponent<ButtonEffect>().effectType = ButtonEffect.ButtonEffectType.Shake;
            ui.gobjTeach = Hint("TeachDrag", t, TeachController.TeachType.Drag, 0, -300, false).gameObject;

            GameObject strip = UI("ItemMenu", t, 0, -490);
            ((RectTransform)strip.transform).sizeDelta = new Vector2(720, 180);
            ScrollRect scroll = strip.AddComponent<ScrollRect>();
            ItemMenuController menu = ui.itemMenuController = strip.AddComponent<ItemMenuController>();
            GameObject content = UI("Content", strip.transform);
            // Game.Drag reads this content's anchoredPosition.x to find where a strip item is
            // drawn, so the content must be the ScrollRect's.
            scroll.content = (RectTransform)content.transform;
            // Every scroll change calls CheckTipShowState on the menu.
            UnityHost.Wire(scroll.onValueChanged, menu, "CheckTipShowState");
            menu.gridLayoutGroup_Item = content.AddComponent<GridLayoutGroup>();
            menu.gobjItemUI = Load(ItemUIPath);
            // Both templates are loaded through the constants RegisterUI registers them under.
            menu.gobjSelectedUI = Load(SelectedItemPath);
            menu.imgTypeIcon = Img("TypeIcon", t, -300, -560);
            menu.animatorNoMoney = Anim(UI("NoMoney", t, 0, -330));
            menu.gobjTipBack = Img("TipBack", t, -330, -490).gameObject;
            // Only the back tip starts hidden, and the next tip starts shown.
            menu.gobjTipBack.SetActive(false);
            menu.gobjTipNext = Img("TipNext", t, 330, -490).gameObject;
            menu.spritesFood = Arts(12);
            menu.spritesGame = Arts(10);
            menu.spritesWork = Arts(10);
            // Arrays of 12 food, 10 game and 10 work sprites, plus three icons, one per tab.
            menu.spritesIcon = Arts(3);
            return root;
        }

        static GameObject ItemUITemplate()
        {
            GameObject go = UI("ItemUI");
            go.AddComponent<Image>().sprite = Art(160, 160);
            go.AddComponent<ItemUI>().imgIcon = Img("Icon", go.transform);
            return go;
        }

        /// <summary>The item pulled out of the strip: it follows the pointer, drops, and is eaten as food.</summary>
        static GameObject SelectedItemTemplate()
        {
            GameObject go = Obj("SelectedItem");
            go.AddComponent<SelectedItem>().spriteMain = SpriteObj("Sprite", go.transform, 0, 0, 300);
            go.AddComponent<Rigidbody2D>();
            FoodEatEffect eat = go.AddComponent<FoodEatEffect>();
            // The mask's 301 is one more than the item sprite's 300.
            eat.spriteMask = SpriteObj("Mask", go.transform, 0, 0, 301);
            eat.spriteMasks = Arts(5);
            go.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
            return go;
        }

        static GameObject StoreUIPrefab()
        {
            GameObject root = UI("StoreUI");
            StoreUI store = root.AddComponent<StoreUI>();
            store.animatorNoMoney = Anim(UI("NoMoney", root.transform, 0, -560));
            Array types = Enum.GetValues(typeof(PlayerDataDynamic.SkillItemType));
            for (int i = 0; i < types.Length; i++)
            {
                var type = (PlayerDataDynamic.SkillItemType)types.GetValue(i);
                // Rows step down 60 from y 480, so row 0 is at 480 and row 6 at 120.
                GameObject row = UI(type.ToString(), root.transform, 0, 480 - 60 * i);
                SkillItemUI item = row.AddComponent<SkillItemUI>();
                item.itemType = type;
                // Income .. UpEnergy show their value (100001 .. 100006); the part locks show "Locked" once bought.
                item.textNowValueID = 100001 + Math.Min(i, 6);
                item.textNowValue = Label("Value", row.transform, -120, 0);
                item.textNowValue.gameObject.SetActive(i < 6);
                // The Buy button passes the skill type's integer value to OnClickItem.
                item.btnBuy = Btn("Buy_" + type, row.transform, 220, 0, store, "OnClickItem", (int)type);
                item.textPrice = Label("Price", item.btnBuy.transform);
            }
            Btn("Close", root.transform, 300, 580, store, "OnClickClose");
            return root;
        }

        static GameObject ShareInputUIPrefab()
        {
            GameObject root = UI("ShareInputUI");
            ShareInputUI share = root.AddComponent<ShareInputUI>();
            share.input = UI("Input", root.transform, 0, 100).AddComponent<InputField>();
            Btn("OK", root.transform, -100, -200, share, "OnClickOK");
            Btn("Close", root.transform, 100, -200, share, "OnClickClose");
            return root;
        }

        static GameObject RewardUIPrefab()
        {
            GameObject root = UI("RewardUI");
            RewardUI reward = root.AddComponent<RewardUI>();
            reward.textAmount = Label("Amount", root.transform, 0, 100);
            GameObject block = UI("MoneyBlock", root.transform);
            // The block's circle collider has a radius of 1.
            block.AddComponent<CircleCollider2D>().radius = 1f;
            reward.moneyCreateBlock = block.AddComponent<MoneyCreateBlock>();
            Btn("OK", root.transform, 0, -200, reward, "OnClickOK");
            return root;
        }

        static GameObject IAPUIPrefab()
        {
            GameObject root = UI("IAPUI");
            Transform t = root.transform;
            IAPUI iap = root.AddComponent<IAPUI>();
            for (int i = 0; i < Packs.Length; i++)
            {
                // Packs step down 130 from y 400: Pack_30 sits at 400 and Pack_900 at -250.
                GameObject pack = UI("Pack_" + Packs[i], t, 0, 400 - 130 * i);
                IAPItemUI item = pack.AddComponent<IAPItemUI>();
                item.IAPID = Packs[i];
                item.textInfo = Label("Info", pack.transform, -150, 0);
                item.textPrice = Label("Price", pack.transform, 50, 0);
                Btn("Buy_" + Packs[i], pack.transform, 230, 0, iap, "OnClickBuy", Packs[i]);
            }
            Btn("Close", t, 300, 580, iap, "OnClickClose");
            Btn("Test", t, -300, 580, iap, "OnTest");
            // The test overlay's switch: OnTest looks for these ten tags.
            for (int i = 1; i <= 10; i++) UI("TestMark_" + i, t, -340 + 20 * i, -600).tag = "Work_" + i;
            return root;
        }
    }
}
