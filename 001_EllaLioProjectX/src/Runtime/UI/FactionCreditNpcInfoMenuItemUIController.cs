/*
 * Controls one entry in a scrolling list of faction credit NPC info. It shows the faction's
 * localized name and flag icon, and passes click, double-click, 3D touch and fill subscriptions to
 * the ScrollItemBaseUIController bound on the same path. Init hands this instance and a click flag
 * to that scroll controller. The register methods attach caller handlers to its events, and
 * GetItemIndex and SetItemIndex read and write its ItemIndex. UpdateView fills the visuals from an
 * NPC info row and a caller-supplied asset dictionary. Each member hands its call to its static
 * DelegateBridge field when one is set.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using IL;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static EllaLio.ProjectX.Common.ConfigDataHelper;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class FactionCreditNpcInfoMenuItemUIController : UIControllerBase, IClickableScrollItem
    {
        /// <summary>
        /// ScrollItemCtrl and PanelUIState are both bound from the path ".". Every event and the
        /// item index in this class go through ScrollItemCtrl.
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollItemBaseUIController ScrollItemCtrl;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PanelUIState;

        [AutoBind("./TitleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TitleText;

        [AutoBind("./FlagBgImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image FlagBgImage;

        #region Hotfix
        private static DelegateBridge __Hotfix_OnBindFiledsCompleted;
        private static DelegateBridge __Hotfix_RegisterItemClickEvent;
        private static DelegateBridge __Hotfix_UnregisterItemClickEvent;
        private static DelegateBridge __Hotfix_RegisterItemDoubleClickEvent;
        private static DelegateBridge __Hotfix_RegisterItem3DtouchEvent;
        private static DelegateBridge __Hotfix_UnregisterItem3DTouchEvent;
        private static DelegateBridge __Hotfix_RegisterItemNeedFillEvent;
        private static DelegateBridge __Hotfix_UnregisterItemNeedFillEvent;
        private static DelegateBridge __Hotfix_Init;
        private static DelegateBridge __Hotfix_UpdateView;
        private static DelegateBridge __Hotfix_GetItemIndex;
        private static DelegateBridge __Hotfix_SetItemIndex;
        #endregion

        protected override void OnBindFiledsCompleted()
        {
            DelegateBridge hotfix = __Hotfix_OnBindFiledsCompleted;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp1(this);
            }
            else
            {
                base.OnBindFiledsCompleted();
            }
        }

        /// <summary>
        /// Adds the handler to ScrollItemCtrl's click event; the handler receives a
        /// UIControllerBase. Removing it through UnregisterItemClickEvent needs an equal delegate,
        /// or the event is left unchanged.
        /// </summary>
        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            DelegateBridge hotfix = __Hotfix_RegisterItemClickEvent;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp5(this, action);
            }
            else
            {
                this.ScrollItemCtrl.EventOnUIItemClick += action;
            }
        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
            DelegateBridge hotfix = __Hotfix_UnregisterItemClickEvent;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp5(this, action);
            }
            else
            {
                this.ScrollItemCtrl.EventOnUIItemClick -= action;
            }
        }

        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
            DelegateBridge hotfix = __Hotfix_RegisterItemDoubleClickEvent;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp5(this, action);
            }
            else
            {
                this.ScrollItemCtrl.EventOnUIItemDoubleClick += action;
            }
        }

        /// <summary>
        /// 3D touch handlers are attached to and detached from ScrollItemCtrl's
        /// EventOnUIItem3DTouch by this pair of methods.
        /// </summary>
        public void RegisterItem3DtouchEvent(Action<UIControllerBase> action)
        {
            DelegateBridge hotfix = __Hotfix_RegisterItem3DtouchEvent;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp5(this, action);
            }
            else
            {
                this.ScrollItemCtrl.EventOnUIItem3DTouch += action;
            }
        }

        public void UnregisterItem3DTouchEvent(Action<UIControllerBase> action)
        {
            DelegateBridge hotfix = __Hotfix_UnregisterItem3DTouchEvent;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp5(this, action);
            }
            else
            {
                this.ScrollItemCtrl.EventOnUIItem3DTouch -= action;
            }
        }

        /// <summary>
        /// Fill handlers go on ScrollItemCtrl's EventOnUIItemNeedFill, so ScrollItemCtrl decides
        /// when they run.
        /// </summary>
        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            DelegateBridge hotfix = __Hotfix_RegisterItemNeedFillEvent;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp5(this, action);
            }
            else
            {
                this.ScrollItemCtrl.EventOnUIItemNeedFill += action;
            }
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            DelegateBridge hotfix = __Hotfix_UnregisterItemNeedFillEvent;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp5(this, action);
            }
            else
            {
                this.ScrollItemCtrl.EventOnUIItemNeedFill -= action;
            }
        }

        /// <summary>
        /// Passes this controller and isCareItemClick to ScrollItemCtrl.Init, so the scroll
        /// controller is given this item instance along with the flag.
        /// </summary>
        public void Init(bool isCareItemClick)
        {
            DelegateBridge hotfix = __Hotfix_Init;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp18(this, isCareItemClick);
            }
            else
            {
                this.ScrollItemCtrl.Init(this, isCareItemClick);
            }
        }

        public void UpdateView(ConfigDataFactionCreditNpcInfo npcInfo, Dictionary<string, UnityEngine.Object> assetDic)
        {
            DelegateBridge hotfix = __Hotfix_UpdateView;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp26(this, npcInfo, assetDic);
            }
            else
            {
                // Only npcInfo.FactionID is read from the row. It selects the faction config whose
                // name key and icon path fill the title and the flag.
                ConfigDataFactionInfo factionInfo = ConfigDataLoader.GetConfigDataFactionInfo(npcInfo.FactionID);
                this.TitleText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(factionInfo.NameStrKey);
                // The config's IconResPath is joined with the fixed FactionCredit image folder to
                // form the full path used as the lookup key below.
                string resPath = CommonUIUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/FactionCredit/", factionInfo.IconResPath);
                // The sprite is taken from assetDic by GetSpriteFromCache under that full path, so
                // the caller's dictionary supplies the flag image.
                this.FlagBgImage.sprite = CommonUIUtil.GetSpriteFromCache(assetDic, resPath, true);
            }
        }

        /// <summary>
        /// The index is not stored on this class. It lives on ScrollItemCtrl, and SetItemIndex
        /// writes the same property.
        /// </summary>
        public int GetItemIndex()
        {
            DelegateBridge hotfix = __Hotfix_GetItemIndex;
            return (hotfix == null) ? this.ScrollItemCtrl.ItemIndex : hotfix.__Gen_Delegate_Imp69(this);
        }

        public void SetItemIndex(int itemIndex)
        {
            DelegateBridge hotfix = __Hotfix_SetItemIndex;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp31(this, itemIndex);
            }
            else
            {
                this.ScrollItemCtrl.ItemIndex = itemIndex;
            }
        }
    }
}
