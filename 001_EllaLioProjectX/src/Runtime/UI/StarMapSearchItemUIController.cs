/*
 * Fills one row of the star map search result list and forwards that row's input events.
 * ItemUpdate takes a solar system id and looks up its simple info. It then writes the name, a
 * formatted level derived from the system's difficulty, two colours from the signal level and
 * security level brushes, and the jump distance from the player's current solar system. The
 * Register/Unregister methods only add or remove handlers on the bound ScrollItemBaseUIController,
 * and the item index is stored on that controller too.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class
        StarMapSearchItemUIController : UIControllerBase, IClickableScrollItem

    {
        [AutoBind("./StarfieldStarMapSSPointGroup/ColorCircleImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ColorCircleImage;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollItemBaseUIController ScrollItemCtrl;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ItemButton;

        [AutoBind("./ClassText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ClassText;

        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NameText;

        [AutoBind("./DistanceText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DistanceText;

        /// <summary>
        /// Backing field for SearchMapItemId. ItemUpdate sets it to the id it shows, so after a
        /// refill it names the row's solar system.
        /// </summary>
        private int m_searchMapItemId;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            ScrollItemCtrl.EventOnUIItemClick += action;
        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
            ScrollItemCtrl.EventOnUIItemClick -= action;
        }

        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
            ScrollItemCtrl.EventOnUIItemDoubleClick += action;
        }
        
        public void RegisterItem3DtouchEvent(Action<UIControllerBase> action)
        {
            ScrollItemCtrl.EventOnUIItem3DTouch += action;
        }

        public void UnregisterItem3DTouchEvent(Action<UIControllerBase> action)
        {
            ScrollItemCtrl.EventOnUIItem3DTouch -= action;
        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            ScrollItemCtrl.EventOnUIItemNeedFill += action;
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            ScrollItemCtrl.EventOnUIItemNeedFill -= action;
        }

        public void ItemUpdate(int id)
        {
            // The same id serves as the key into the simple info collection and as the solar
            // system id passed to the difficulty and distance helpers.
            GDBSolarSystemSimpleInfo info = ConfigDataHelper.GDBDataLoader.GetAllGDBSolarSystemSimpleInfo()[id];
            SearchMapItemId = id;
            NameText.text = StarMapUIHelper.GetSolarSystemName(info);
            int difficultLevel = CommonLogicUtil.GetSolarSystemDifficultLevel(id);
            // The level text takes two steps: the id gives a difficulty level, which is mapped to
            // a quest level and then placed into the localized level format string.
            int questLevel = CommonLogicUtil.GetQuestLevelBySignalDifficult(difficultLevel);
            string content = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Level), questLevel);
            ClassText.text = content;
            // The class text follows the signal level brush and the circle follows the security
            // level brush, so one row can show two different colours.
            Color classTextColor = StarMapUIHelper.GetColorBySolarSystemBrushInfo(GEBrushType.GEBrushType_SignalLevel, info);
            ClassText.color = classTextColor;
            ColorCircleImage.color = StarMapUIHelper.GetColorBySolarSystemBrushInfo(GEBrushType.GEBrushType_SecurityLevel, info);

            SetSolarSystemJumpDistanceText(id);
        }

        public void SetSolarSystemJumpDistanceText(int targetSolarID)
        {
            // Distance is measured from the character's current solar system to the target, using
            // the cached jump distance calculation.
            ProjectXPlayerContext playerContext =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            int jumpCount = playerContext.GDBHelper.CalcSolarSystemJumpDistanceWithCache(playerContext.GetLBCharacter().GetSolarSystemId(), targetSolarID);

            string distanceText = string.Empty;
            // A negative count selects the can-not-jump string, which still receives the count as
            // its format argument. Otherwise a count such as 3 fills the jump count string with 3.
            if (jumpCount < 0)
            {
                distanceText =
                    string.Format(
                        StringFormatUtil.GetStringInStringTableWithId(StringTableId
                            .StringTableId_StarMapCanNotJumpTo), jumpCount);
            }
            else
            {
                distanceText =
                    string.Format(
                        StringFormatUtil.GetStringInStringTableWithId(StringTableId
                            .StringTableId_NavigationJumpCountInfo),
                        jumpCount);
            }

            DistanceText.text = distanceText;
        }

        public void InitScrollItemCtrl(bool isCareItemClick = true)
        {
            // isCareItemClick defaults to true when omitted.
            ScrollItemCtrl.Init(this,isCareItemClick);
        }

        public int GetItemIndex()
        {
            // The index is kept on ScrollItemCtrl, so GetItemIndex and SetItemIndex both read and
            // write that controller's ItemIndex.
            return ScrollItemCtrl.ItemIndex;
        }

        public void SetItemIndex(int itemIndex)
        {
            ScrollItemCtrl.ItemIndex = itemIndex;
        }

        public int SearchMapItemId
        {
            get
            {
                return m_searchMapItemId;
            }

            set
            {
                m_searchMapItemId = value;
            }
        }
    }
}
