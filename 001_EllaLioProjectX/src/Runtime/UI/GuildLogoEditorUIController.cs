/*
 * Drives the guild logo editor panel. It fills fixed pools of pre-built child items (background
 * patterns, painting patterns and two color palettes) from data passed in by the caller or read
 * from config. Clicks are reported back through public Action fields. OnBindFiledsCompleted must
 * run before any fill method, because it collects the pools from the bound roots; each fill method
 * then shows one pool item per data entry and hides the rest. SetButtonMode compares the player's
 * or guild's balance in the cost currency with the cost to choose the confirm button's state.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Runtime;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ConfigData;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using Object = UnityEngine.Object;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildLogoEditorUIController : UIControllerBase
    {
        [AutoBind("./BGImages/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_closeButton;

        [AutoBind("./ContentGroup/ChooseBgGroup/Scroll View/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_bgItemRoot;

        [AutoBind("./ContentGroup/ChooseDesignGroup/Scroll View/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_paintingItemRoot;
        
        [AutoBind("./ContentGroup/ToggleGroup/BGChooseColorGroup", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_bgColorItemRoot;
        
        [AutoBind("./ContentGroup/ToggleGroup/PaintingChooseColorGroup", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_paintingColorItemRoot;

        [AutoBind("./ContentGroup/ChooseBgGroup/TitleNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_bgCountText;
        
        [AutoBind("./ContentGroup/ChooseDesignGroup/TitleNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_paintingCountText;
        
        [AutoBind("./ContentGroup/ChooseBgGroup/DirectionLeftImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_bgSubtractionButton;
        
        [AutoBind("./ContentGroup/ChooseBgGroup/DirectionRightImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_bgAddButton;
        [AutoBind("./ContentGroup/ChooseDesignGroup/DirectionLeftImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_paintingSubtractionButton;
        
        [AutoBind("./ContentGroup/ChooseDesignGroup/DirectionRightImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_paintingAddButton;

        /// <summary>
        /// The ContentGroup node switches between the "Save" and "Confirm" states, set by
        /// SetButtonMode.
        /// </summary>
        [AutoBind("./ContentGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_submitButtonStateCtrl;
        [AutoBind("./ContentGroup/SaveButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_submitButton;
        [AutoBind("./ContentGroup/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_confirmButton;
        /// <summary>
        /// Bound to the same object as m_confirmButton; SetButtonMode puts it in either the
        /// "Normal" or the "GoldInadequate" state.
        /// </summary>
        [AutoBind("./ContentGroup/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_confirmButtonStateCtrl;
        [AutoBind("./ContentGroup/ConfirmButton/ConfirmButton/CostText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_confirmCostText;
        [AutoBind("./ContentGroup/ConfirmButton/ConfirmButton/CostText/MoneyIconBgImage/MoneyIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_confirmCostLogo;
        
        /// <summary>
        /// Each pool is filled once from its root's children in OnBindFiledsCompleted, and its size
        /// caps how many entries can be shown.
        /// </summary>
        private readonly List<Transform> m_bgItemList = new List<Transform>();
        private readonly List<Transform> m_paintingItemList = new List<Transform>();
        /// <summary>
        /// Each color pool entry pairs a child with the config id it currently shows; SetColorItems
        /// assigns that id.
        /// </summary>
        private readonly List<TransformWithId> m_bgColorItemList = new List<TransformWithId>();
        private readonly List<TransformWithId> m_paintingColorItemList = new List<TransformWithId>();

        /// <summary>
        /// Set by the owner to receive the clicked pattern's config id and its sprite resource key;
        /// when null, clicks are ignored.
        /// </summary>
        public Action<int, string> m_eventOnBgItemClick;
        public Action<int, string> m_eventOnPaintingItemClick;
        /// <summary>
        /// Receives the clicked swatch's color config id.
        /// </summary>
        public Action<int> m_eventOnBgColorItemClick;
        public Action<int> m_eventOnPaintingColorItemClick;

        /// <summary>
        /// Shows one page of background patterns. The count text reads "page/total", so page 2 of 5
        /// gives "2/5". The loop is bounded only by bgConfigList.Count, so the list must hold no
        /// more entries than m_bgItemList.
        /// </summary>
        public void SetBgItems(int curSelectId, int curBgPage, int bgPageCount, List<AssetWithId> bgConfigList, Dictionary<string, Object> dynamicResCacheDict)
        {
            m_bgCountText.text = string.Format("{0}/{1}", curBgPage, bgPageCount);
            int i;
            for (i = 0; i < bgConfigList.Count; i++)
            {
                m_bgItemList[i].gameObject.SetActive(true);
                // The full sprite path is the key into dynamicResCacheDict, so the caller must
                // have loaded every sprite on the page before this call; a missing key throws.
                var resKey = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/", bgConfigList[i].m_assetPath);
                var patternTrans = m_bgItemList[i].Find("PatternImage");
                if (patternTrans != null)
                {
                    patternTrans.GetComponent<Image>().sprite = dynamicResCacheDict[resKey] as Sprite;
                }

                // Only the entry whose config id equals curSelectId gets the "Choose" state; every
                // other entry is shown as "Normal".
                m_bgItemList[i].GetComponent<CommonUIStateController>().SetToUIStateExtra(bgConfigList[i].m_id == curSelectId ? "Choose" : "Normal");

                var button = m_bgItemList[i].GetComponent<ButtonEx>();
                // Pool items are reused across pages, so the old listener is cleared to stop a
                // click from also reporting an entry from an earlier page.
                button.onClick.RemoveAllListeners();
                // Copying the id into a local gives each lambda this entry's id; otherwise it
                // would read the shared loop counter when clicked.
                var tempId = bgConfigList[i].m_id;
                button.onClick.AddListener(() => { OnBgItemClick(tempId, resKey); });
            }

            // i carries on from where the fill loop stopped, so every leftover pool item is
            // hidden. For example, 3 entries and 8 items hide items 3 to 7.
            for (; i < m_bgItemList.Count; i++)
            {
                m_bgItemList[i].gameObject.SetActive(false);
            }
        }
        
        /// <summary>
        /// Works like SetBgItems for painting patterns, except the loop also stops at the pool
        /// size, so config entries beyond the pool are not shown.
        /// </summary>
        public void SetPaintingItems(int curSelectId, int curPaintingPage, int paintingPageCount, List<AssetWithId> paintingConfigList, Dictionary<string, Object> dynamicResCacheDict)
        {
            m_paintingCountText.text = string.Format("{0}/{1}", curPaintingPage, paintingPageCount);
            int i;
            for (i = 0; i < paintingConfigList.Count && i < m_paintingItemList.Count; i++)
            {
                m_paintingItemList[i].gameObject.SetActive(true);
                var resKey = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/", paintingConfigList[i].m_assetPath);
                var patternTrans = m_paintingItemList[i].Find("PatternImage");
                if (patternTrans != null)
                {
                    patternTrans.GetComponent<Image>().sprite = dynamicResCacheDict[resKey] as Sprite;
                }

                m_paintingItemList[i].GetComponent<CommonUIStateController>().SetToUIStateExtra(paintingConfigList[i].m_id == curSelectId ? "Choose" : "Normal");

                var button = m_paintingItemList[i].GetComponent<ButtonEx>();
                button.onClick.RemoveAllListeners();
                var tempId = paintingConfigList[i].m_id;
                button.onClick.AddListener(() => { OnPaintingItemClick(tempId, resKey); });
            }

            for (; i < m_paintingItemList.Count; i++)
            {
                m_paintingItemList[i].gameObject.SetActive(false);
            }
        }
        
        /// <summary>
        /// Copies every background color config entry into parallel id and color-string lists, in
        /// the dictionary's enumeration order, then hands them to SetColorItems.
        /// </summary>
        public void SetBgColorItems()
        {
            var idList = new List<int>();
            var colorList = new List<string>();
            var configDataDict = ConfigDataLoader.GetAllConfigDataGuildIconBGColorList();
            foreach (var pair in configDataDict)
            {
                idList.Add(pair.Key);
                colorList.Add(pair.Value.ColorIndex);
            }
            SetColorItems(idList, colorList, m_bgColorItemList, OnBgColorItemClick);
        }

        /// <summary>
        /// Same as SetBgColorItems, but reads the painting color config and fills the painting
        /// palette.
        /// </summary>
        public void SetPaintingColorItems()
        {
            var idList = new List<int>();
            var colorList = new List<string>();
            var configDataDict = ConfigDataLoader.GetAllConfigDataGuildIconPaintingColorList();
            foreach (var pair in configDataDict)
            {
                idList.Add(pair.Key);
                colorList.Add(pair.Value.ColorIndex);
            }

            SetColorItems(idList, colorList, m_paintingColorItemList, OnPaintingColorItemClick);
        }
        
        /// <summary>
        /// Only visible swatches are restyled, and the one whose stored m_id matches gets "Choose".
        /// Call this after SetBgColorItems, which resets every swatch to "Normal".
        /// </summary>
        public void SetSelectBgColor(int id)
        {
            foreach (var item in m_bgColorItemList)
            {
                if (item.m_trans.gameObject.activeSelf)
                {
                    item.m_trans.GetComponent<CommonUIStateController>().SetToUIStateExtra(item.m_id == id ? "Choose" : "Normal");
                }
            }
        }
        
        /// <summary>
        /// Same selection marking as SetSelectBgColor, but for the painting palette.
        /// </summary>
        public void SetSelectPaintingColor(int id)
        {
            foreach (var item in m_paintingColorItemList)
            {
                if (item.m_trans.gameObject.activeSelf)
                {
                    item.m_trans.GetComponent<CommonUIStateController>().SetToUIStateExtra(item.m_id == id ? "Choose" : "Normal");
                }
            }
        }

        /// <summary>
        /// A null buttonInfo or a Free cost switches the panel to "Save" and leaves the confirm
        /// button's cost text, icon and state as they were.
        /// </summary>
        public void SetButtonMode(LogoHelper.CostButtonInfo buttonInfo, Dictionary<string, Object> resDict)
        {
            if (buttonInfo != null && buttonInfo.CurrencyType != CommonUIUtil.CostCurrencyType.Free)
            {
                // A currency type not handled by the switch leaves the balance at 0, so any
                // positive cost then shows "GoldInadequate".
                ulong hasCostNum = 0;

                switch (buttonInfo.CurrencyType)
                {
                    // The three private currencies come from the character's balances; the guild
                    // ones come from the guild's currency record.
                    case CommonUIUtil.CostCurrencyType.PrivateBindMoney:
                        hasCostNum = PlayerContext.GetLBCharacter().GetCurrencyByType(CurrencyType.CurrencyType_BindMoney);
                        break;
                    case CommonUIUtil.CostCurrencyType.PrivateRealMoney:
                        hasCostNum = PlayerContext.GetLBCharacter().GetCurrencyByType(CurrencyType.CurrencyType_RealMoney);
                        break;
                    case CommonUIUtil.CostCurrencyType.PrivateTradeMoney:
                        hasCostNum = PlayerContext.GetLBCharacter().GetCurrencyByType(CurrencyType.CurrencyType_TradeMoney);
                        break;
                    case CommonUIUtil.CostCurrencyType.GuildTradeMoney:
                        hasCostNum = PlayerContext.GetLBGuild().GetGuildCurrency().m_tradeMoney;
                        break;
                    case CommonUIUtil.CostCurrencyType.GuildTacticalPoint:
                        hasCostNum = PlayerContext.GetLBGuild().GetGuildCurrency().m_tacticalPoint;
                        break;
                    case CommonUIUtil.CostCurrencyType.GuildInfomationPoint:
                        hasCostNum = PlayerContext.GetLBGuild().GetGuildCurrency().m_informationPoint;
                        break;
                }

                // With a balance of 500 and a cost of 300 this picks "Normal"; with a balance of
                // 200 it picks "GoldInadequate".
                m_confirmButtonStateCtrl.SetToUIStateExtra(hasCostNum >= (ulong)buttonInfo.Cost ? "Normal" : "GoldInadequate");
                m_confirmCostText.text = buttonInfo.Cost.ToString();
                // The currency icon is looked up by the key from GetLogo, so resDict must already
                // hold that sprite.
                m_confirmCostLogo.sprite = resDict[buttonInfo.GetLogo()] as Sprite;
            }

            // This is evaluated in every case, so the panel mode always follows the latest
            // buttonInfo, even when the confirm details were skipped above.
            m_submitButtonStateCtrl.SetToUIStateExtra(buttonInfo == null || buttonInfo.CurrencyType == CommonUIUtil.CostCurrencyType.Free ? "Save" : "Confirm");
        }

        /// <summary>
        /// Runs once the AutoBind fields are assigned. It builds the pools in child order, so pool
        /// index i is the ith child of its root. Color entries start with id 0 until SetColorItems
        /// assigns real ids.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            for (int i = 0; i < m_bgItemRoot.childCount; i++)
            {
                m_bgItemList.Add(m_bgItemRoot.GetChild(i));
            }

            for (int i = 0; i < m_paintingItemRoot.childCount; i++)
            {
                m_paintingItemList.Add(m_paintingItemRoot.GetChild(i));
            }

            for (int i = 0; i < m_bgColorItemRoot.childCount; i++)
            {
                m_bgColorItemList.Add(new TransformWithId{m_trans = m_bgColorItemRoot.GetChild(i)});
            }

            for (int i = 0; i < m_paintingColorItemRoot.childCount; i++)
            {
                m_paintingColorItemList.Add(new TransformWithId{m_trans = m_paintingColorItemRoot.GetChild(i)});
            }
        }

        /// <summary>
        /// Shared by both palettes. For each id/color pair, up to the pool size, it tints the
        /// "ColorImage" Graphic when present, resets the swatch to "Normal", adds a click listener,
        /// shows the swatch and records its id. Leftover pool items are hidden.
        /// </summary>
        private void SetColorItems(List<int> colorIdList, List<string> colorList, List<TransformWithId> itemList, Action<int> onItemClick)
        {
            int i;
            for (i = 0; i < colorIdList.Count && i < itemList.Count; i++)
            {
                var colorTrans = itemList[i].m_trans.Find("ColorImage");
                if (colorTrans != null)
                {
                    var graphic = colorTrans.GetComponent<Graphic>();
                    if (graphic != null)
                    {
                        // GuildUIHelper turns the config color string into a Color; a swatch
                        // without a ColorImage child or Graphic keeps its prefab color.
                        graphic.color = GuildUIHelper.GetColorFromString(colorList[i]);
                    }
                }

                itemList[i].m_trans.GetComponent<CommonUIStateController>().SetToUIStateExtra("Normal");
                // The id is copied into a local so each listener reports its own swatch's id, not
                // the loop counter's value at click time.
                var tempId = colorIdList[i];
                itemList[i].m_trans.GetComponent<ButtonEx>().onClick.AddListener(() =>
                {
                     onItemClick?.Invoke(tempId);
                });
                itemList[i].m_trans.gameObject.SetActive(true);
                // The id is stored on the pool entry so the selection methods can compare ids
                // without the config lists.
                itemList[i].m_id = colorIdList[i];
            }

            for (; i < itemList.Count; i++)
            {
                itemList[i].m_trans.gameObject.SetActive(false);
            }
        }

        
        /// <summary>
        /// Raises the public event; it does nothing when no handler is set.
        /// </summary>
        private void OnBgItemClick(int id, string resKey)
        {
            m_eventOnBgItemClick?.Invoke(id, resKey);
        }

        private void OnPaintingItemClick(int id, string resKey)
        {
            m_eventOnPaintingItemClick?.Invoke(id, resKey);
        }

        private void OnBgColorItemClick(int id)
        {
            m_eventOnBgColorItemClick?.Invoke(id);
        }

        private void OnPaintingColorItemClick(int id)
        {
            m_eventOnPaintingColorItemClick?.Invoke(id);
        }

        /// <summary>
        /// Reads the game's player context as the ProjectX type; SetButtonMode uses it to reach
        /// character and guild balances.
        /// </summary>
        private static ProjectXPlayerContext PlayerContext
        {
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }
        
        /// <summary>
        /// Kept mutable so SetColorItems can write the id into an existing pool entry in place.
        /// </summary>
        private class TransformWithId
        {
            public Transform m_trans;
            public int m_id;
        }
        
        /// <summary>
        /// A pattern entry supplied by the caller: m_assetPath becomes the sprite key, and m_id is
        /// compared with the current selection and reported on click.
        /// </summary>
        public class AssetWithId
        {
            public string m_assetPath;
            public int m_id;
        }
    }
}
