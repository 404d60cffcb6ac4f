/*
 * Drives a crew icon cell in a scrolling list: it writes the portrait sprite, level text and
 * rarity tint into child widgets bound by path. It also forwards click, double-click and need-fill
 * subscriptions, plus the item index, to the ScrollItemBaseUIController on the same GameObject.
 * That component is fetched only after field binding completes, so every event and index method
 * depends on binding having run first.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CommonCrewIconUIController : UIControllerBase, IClickableScrollItem
    {
        /// <summary>
        /// Assigned in OnBindFiledsCompleted rather than by AutoBind, so it stays null until
        /// binding has completed.
        /// </summary>
        public ScrollItemBaseUIController ScrollItemCtrl;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController IconUIState;

        [AutoBind("./CrewIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image CrewIconImage;

        /// <summary>
        /// Despite its name, this is the corner notice image; SetRareColor tints it with the rarity
        /// color.
        /// </summary>
        [AutoBind("./CornerNoticImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image RareImage;

        [AutoBind("./CornerNoticText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CrewIconCornerNoticText;

        [AutoBind("./LVandProfessionInfo/ProfessionIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image CrewProfessionIconImage;

        [AutoBind("./LVandProfessionInfo/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CrewLevelText;

        protected override void OnBindFiledsCompleted()
        {
            // GetComponent returns null when the GameObject has no ScrollItemBaseUIController, and
            // every later event or index call would then throw NullReferenceException.
            ScrollItemCtrl = GetComponent<ScrollItemBaseUIController>();
            base.OnBindFiledsCompleted();
        }

        /// <summary>
        /// 船员头像
        /// </summary>
        internal void SetItemSprite(Sprite crewIcon)
        {
            CrewIconImage.sprite = crewIcon;
        }

        /// <summary>
        /// 船员等级
        /// </summary>
        internal void SetLevelText(string level)
        {
            CrewLevelText.text = level;
        }

        /// <summary>
        /// 刷新稀有度颜色
        /// </summary>
        internal void SetRareColor(Color rareColor)
        {
            RareImage.color = rareColor;
        }

        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            // Each call adds another delegate, so registering the same handler twice makes it fire
            // twice per click; remove it with UnregisterItemClickEvent.
            ScrollItemCtrl.EventOnUIItemClick += action;
        }
        /// <summary>
        /// Subscribes to the double-click event of the shared scroll item.
        /// </summary>
        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
            ScrollItemCtrl.EventOnUIItemDoubleClick += action;
        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
            ScrollItemCtrl.EventOnUIItemClick -= action;
        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            ScrollItemCtrl.EventOnUIItemNeedFill += action;
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            ScrollItemCtrl.EventOnUIItemNeedFill -= action;
        }

        public int GetItemIndex()
        {
            return ScrollItemCtrl.ItemIndex;
        }

        /// <summary>
        /// Writes the index onto the shared scroll item, which is the value GetItemIndex later
        /// reads back.
        /// </summary>
        public void SetItemIndex(int itemIndex)
        {
            ScrollItemCtrl.ItemIndex = itemIndex;
        }
    }
}
