/*
 * Shows a ship loadout template taken from a ship or a chat link next to the player's saved and
 * preset templates. The user can save, rename, delete, share or apply a template and buy missing
 * items. The static starters pack the template, ship instance id and fake ship into a
 * UIIntentCustom; InitPipeLineStateFromUIIntent copies them into fields, clears them from the
 * intent and sets pipeline mask bits. UpdateDataCache then reloads the template lists from the
 * template logic block and chooses the menu selection, CollectAllDynamicResForLoad gathers icon
 * paths, and UpdateView refreshes only the parts whose mask bits are set. Button and network
 * callbacks change the shared flags and selection, add mask bits and rerun the pipeline through
 * StartUpdatePipeLine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Two templates drive the view. m_temporaryShipCustomTemplateInfo is the loadout passed in by
    /// the caller, and m_currSelectMenuItemShipCustomTemplateInfo is a saved or preset template
    /// picked in the menu. m_isSelectTemporary says which of the two the detail panels and the
    /// action buttons work on.
    /// </summary>
    public class ShipCustomTemplateUITask : UITaskBase
    {
        /// <summary>
        /// Used as the target task name of every intent built by the two static starters.
        /// </summary>
        public const string TaskName = "ShipCustomTemplateUITask";

        // UIIntentCustom的Param Key
        public const string ParamKeyTemporaryShipCustomTemplateInfo = "TemporaryShipCustomTemplateInfo";
        /// <summary>
        /// These ParamKey constants are written by the static starters and by OnItemBuyClick, and
        /// read in InitPipeLineStateFromUIIntent. They are reset there, so a later resume with the
        /// same intent does not read them again.
        /// </summary>
        public const string ParamKeyIsShowAllTemplateInfoGroups = "IsShowAllTemplateInfoGroups";
        public const string ParamKeyIsRefreshAll = "IsRefreshAll";
        public const string ParamKeyIsUpdateSelectedShip = "IsUpdateSelectedShip";
        public const string ParamKeyShipInstanceId = "ShipInstanceId";
        public const string ParamKeyFakeShip = "FakeShip";
        public const string ParamKey_BackgroundManager = "BackgroundManager";

        public const string UIModeNormal = "Normal";
        public const string UIModeBuyLackItem = "BuyLackItem";
        public const string UIModeUnLoadItemMsgBox = "UnloadItemMsgBox";
        public const string UIModeRename = "Rename";

        public class ShipHangarUITaskPipeLineCtx : UITaskPipeLineCtx
        {
        }

        /// <summary>
        /// Item detail popup last opened by ShowItemSimpleInfoPanel; the click handlers compare
        /// against it so that a second click on the same item closes the popup.
        /// </summary>
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask;
        // 船体上次选择的武器槽类型
        private ShipEquipSlotType m_lastSelectedItemSlotType;
        /// <summary>
        /// Together with m_lastSelectedItemSlotType, remembers which slot icon opened the popup, so
        /// OnItemClick closes it only when that same slot is clicked again;
        /// CloseItemSimpleInfoPanel resets both.
        /// </summary>
        private int m_lastSelectedItemIndex;
        //一些子ui的控制器
        private ShipCustomTemplateUIController m_mainCtrl;
        /// <summary>
        /// The self and guild menu trees are two instances of the same controller type, told apart
        /// only by their attach paths in m_uiCtrlDescArray.
        /// </summary>
        private ShipTemplateMenuTreeRootUIController m_selfMenuTreeCtrl;
        private ShipTemplateMenuTreeRootUIController m_guildMenuTreeCtrl;
        private ShipTemplateAllSlotGroupUIController m_allSlotGroupCtrl;
        private ShipTemplateInfoBuyLackItemPanelUIController m_buyLackItemPanelCtrl;
        private ShipCustomTemplatePopupWndUIController m_popWndCtrl;
        //这个task用到的一些字段
        List<ShipCustomTemplateInfo> m_customTemplateInfoList;
        List<ShipCustomTemplateInfo> m_guildTemplateInfoList;
        /// <summary>
        /// Preset templates keyed by ship config id, as returned by the logic block; searched and
        /// shown when all ship types are listed.
        /// </summary>
        Dictionary<int, List<ShipCustomTemplateInfo>> m_preTemplateInfoDict;
        /// <summary>
        /// The three m_currShipType lists hold only entries whose m_shipConfId equals the temporary
        /// template's, and they feed the single-ship-type menu view.
        /// </summary>
        List<ShipCustomTemplateInfo> m_currShipTypeTemplateInfoList;
        List<ShipCustomTemplateInfo> m_currShipTypeGuildTemplateInfoList;
        List<ShipCustomTemplateInfo> m_currShipTypePreTemplateInfoList;   // 待完善的星舰模板信息列表
        ShipCustomTemplateInfo m_temporaryShipCustomTemplateInfo;   // 从Logic传进来的星舰模板信息
        // 缺少的道具列表，用于购买
        List<ItemInfo> m_lackBindMoneyBuyableItemList;
        // 购入缺少的道具需要的绑定星币数量
        double m_buyLackItemNeedMoney;
        /// <summary>
        /// Instance id of the real ship a template can be applied to. The chat entry passes 0ul,
        /// and zero makes applying return early and the applied and shareable flags false.
        /// </summary>
        ulong m_shipInstanceId = 0;
        /// <summary>
        /// Copy of the ship made by CreateFakeStaticShip in the ship starter;
        /// CheckIsCostEnoughWhenApply fits template items onto it to measure CPU and power use.
        /// </summary>
        private LBFakeStaticPlayerShipClient m_fakeStaticShip;
        /// <summary>
        /// Null whenever the temporary template is shown; otherwise the picked saved or preset
        /// template, which delete, rename and apply address by its m_index.
        /// </summary>
        ShipCustomTemplateInfo m_currSelectMenuItemShipCustomTemplateInfo;
        /// <summary>
        /// True lists templates of every ship type in the menus; false lists only the temporary
        /// template's ship type.
        /// </summary>
        bool m_isShowAllTemplateInfoGroup;
        /// <summary>
        /// Set for the whole of UpdateView and cleared in ClearContextOnUpdateViewEnd, so toggle
        /// and menu callbacks raised by the refresh itself return without restarting the pipeline.
        /// </summary>
        bool m_isDuringUpdateView;

        bool m_isSelectTemporary;//是否选择了星舰临时模板（即是用户从船上进入UI进行星舰配置得到的模板）
        /// <summary>
        /// Whether the temporary entry is still offered next to the saved ones; UpdateDataCache
        /// clears it when the temporary loadout is empty or equals an existing template.
        /// </summary>
        bool m_isShowTemporary;
        bool m_isShowUnloadItemWarningPanel;
        bool m_isShowBuyLackItemPanel;
        bool m_isShowRenamePanel;
        /// <summary>
        /// m_isChangeNameWhenSaveTemplate marks a rename panel opened by Save, whose confirm must
        /// also send the save. m_isChangedNameBeforeSaveTemplate marks that the temporary template
        /// already has a name, so Save can send at once. A full refresh from the intent resets the
        /// latter.
        /// </summary>
        bool m_isChangeNameWhenSaveTemplate;
        bool m_isChangedNameBeforeSaveTemplate;
        IUIBackgroundManager m_backgroundManager;

        /// <summary>
        /// UI state names for the menu header stat controllers; ShowSelfMenu and ShowGuildMenu
        /// switch between them.
        /// </summary>
        const string StateOpen = "Select";
        const string StateClose = "UnSelect";

        /// <summary>
        /// UI state names for the temporary menu item, chosen from the toggle value in
        /// OnTemporaryShipCustomInfoItemClick.
        /// </summary>
        const string Normal = "Normal";
        const string Choose = "Choose";

        /// <summary>
        /// One UI layer, loaded from this prefab path, hosts every controller listed below.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = { new LayerDesc("ShipCustomTemplateUILayer", "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/ShipHangar/ShipCustomTemplateUIPrefab.prefab") { m_isUILayer = true } };
        /// <summary>
        /// InitAllUIControllers casts m_uiCtrlArray[0] to [5] to these six types in this same
        /// order, so index 1 is the self menu tree and index 2 the guild tree. Moving an entry
        /// changes which field receives which controller.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray = {
            new UIControllerDesc("ShipCustomTemplateUILayer", "ShipCustomTemplateUIController") { m_attachPath = "./", m_createCtrlInstanceWithPrefab = true },
            new UIControllerDesc("ShipCustomTemplateUILayer", "ShipTemplateMenuTreeRootUIController") { m_attachPath = "./MenuGroup/SelfMenuTree" },
            new UIControllerDesc("ShipCustomTemplateUILayer", "ShipTemplateMenuTreeRootUIController") { m_attachPath = "./MenuGroup/GuildMenuTree" },
            new UIControllerDesc("ShipCustomTemplateUILayer", "ShipTemplateAllSlotGroupUIController") { m_attachPath = "./SlotGroupPanel" },
            new UIControllerDesc("ShipCustomTemplateUILayer", "ShipTemplateInfoBuyLackItemPanelUIController") { m_attachPath = "./BuyLackItemPanel" },
            new UIControllerDesc("ShipCustomTemplateUILayer", "ShipCustomTemplatePopupWndUIController") { m_attachPath = "./" } };

        public ShipCustomTemplateUITask(string name)
            : base(name)
        {
        }

        /// <summary>
        /// With a return intent the task starts with a UIIntentReturnable, which the back button
        /// later returns to; without one, back only pauses the task. The template is read from the
        /// ship through the logic block, and a fake copy of the ship is stored for cost checks. If
        /// the logic block is missing, no template param is set, so InitPipeLineStateFromUIIntent
        /// returns false and OnStart fails.
        /// </summary>
        public static ShipCustomTemplateUITask StartShipCustomTemplateUITask(ILBStaticPlayerShip ship, UIIntent returnToUIIntent = null,
            Action<bool> onEnd = null, IUIBackgroundManager backgroundManager = null)
        {
            var intent = returnToUIIntent != null
                ? new UIIntentReturnable(returnToUIIntent, TaskName)
                : new UIIntentCustom(TaskName);
            LogicBlockShipCustomTemplateClient logicBlock = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBShipCustomTemplate() as LogicBlockShipCustomTemplateClient;
            if (logicBlock != null)
            {
                var tempInfo = logicBlock.GetCustomTemplateByShip(ship, StringFormatUtil.GetStringByTwoNounsConcatenation);
                var fakeStaticShip = ((LBStaticPlayerShipClient)ship).CreateFakeStaticShip();
                intent.SetParam(ParamKeyTemporaryShipCustomTemplateInfo, tempInfo);
                // IsRefreshAll true makes InitPipeLineStateFromUIIntent set every refresh bit and
                // start with the temporary template selected.
                intent.SetParam(ParamKeyIsRefreshAll, true);
                intent.SetParam(ParamKeyIsShowAllTemplateInfoGroups, false);
                intent.SetParam(ParamKeyShipInstanceId, ship.GetShipDataContainer().GetInstanceId());
                intent.SetParam(ParamKeyFakeShip, fakeStaticShip);
                intent.SetParam(ParamKey_BackgroundManager, backgroundManager);
            }
            // The as cast gives null when the started task is not this type.
            ShipCustomTemplateUITask task = UIManager.Instance.StartUITask(intent, true, false, null, onEnd) as ShipCustomTemplateUITask;
            return task;
        }

        /// <summary>
        /// 为了实现其他Task通过 "星舰名称" 或 "聊天内容超链接" 直接进入船只配置界面 故建立该接口
        /// </summary>
        /// <param name="info">船只配置信息</param>
        public static ShipCustomTemplateUITask StartShipCustomTemplateUITaskFromChat(ShipCustomTemplateInfo info, UIIntent returnToUIIntent = null, IUIBackgroundManager backgroundManager = null)
        {
            // Chat entry: instance id 0ul and no fake ship are stored, so the template can be
            // viewed, saved and shared, but applying returns at once.
            UIIntentCustom newIntent = returnToUIIntent == null
                ? new UIIntentCustom(TaskName)
                : new UIIntentReturnable(returnToUIIntent, TaskName);
            newIntent.SetParam(ParamKeyTemporaryShipCustomTemplateInfo, info);
            newIntent.SetParam(ParamKeyIsRefreshAll, true);
            newIntent.SetParam(ParamKeyIsShowAllTemplateInfoGroups, false);
            newIntent.SetParam(ParamKeyShipInstanceId, 0ul);
            newIntent.SetParam(ParamKey_BackgroundManager, backgroundManager);
            ShipCustomTemplateUITask task = UIManager.Instance.StartUITask(newIntent, true, false, null, null) as ShipCustomTemplateUITask;
            return task;
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The pipeline context is fetched before the intent is read, because
            // InitPipeLineStateFromUIIntent writes its mask bits into m_currPipeLineCtx.
            m_currPipeLineCtx = GetPipeLineCtx();

            bool ret = InitPipeLineStateFromUIIntent(intent);
            if (!ret)
            {
                // A false result, which happens when the intent carries no template, stops the
                // task from starting.
                return false;
            }
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_currPipeLineCtx = GetPipeLineCtx();

            // On resume the intent's template param has usually been cleared already, so this call
            // returns false. Only the IsUpdateSelectedShip flag, read before the null check, takes
            // effect, and the result does not stop the resume.
            var ret = InitPipeLineStateFromUIIntent(intent);

            // Pushes the main layer back onto the scene stack if it left the stack while the task
            // was paused.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            return base.OnResume(intent, onPipelineEnd);
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // Reloaded lists may hold templates whose icons are not cached yet, so a data cache
            // update always brings a dynamic resource load with it.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsNeedUpdateDataCache))
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsNeedLoadDynamicRes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reloads the lists and chooses the menu selection. After a delete, the selection becomes
        /// the first default template of its ship type. Otherwise the temporary template is
        /// compared with the known templates in a fixed order. An empty loadout selects a default,
        /// and a loadout equal to an existing template selects that template; either way the
        /// temporary entry is hidden. If nothing matches, the temporary entry stays shown and the
        /// tree expands to its ship level.
        /// </summary>
        protected override void UpdateDataCache()
        {
            var logicBlock = PlayerContext.GetLBShipCustomTemplate() as LogicBlockShipCustomTemplateClient;
            var logicBlockGuild = PlayerContext.GetLBGuild();

            if (logicBlock != null)
            {
                m_customTemplateInfoList = logicBlock.GetTemplateList();
                m_preTemplateInfoDict = logicBlock.GetPreCustomTemplateDic();
                // The guild list is set to null here, so the guild filter below returns an empty
                // list and the show-all branch searches the saved list without a Union.
                m_guildTemplateInfoList = null;
                m_currShipTypePreTemplateInfoList = logicBlock.GetPreCustomTemplateInConf(m_temporaryShipCustomTemplateInfo.m_shipConfId);
            }
            // GetCurrShipTypeCustomShipTemplateInfoList reads
            // m_temporaryShipCustomTemplateInfo.m_shipConfId, so a template must already have been
            // set from the intent before this runs.
            m_currShipTypeTemplateInfoList = GetCurrShipTypeCustomShipTemplateInfoList(m_temporaryShipCustomTemplateInfo, m_customTemplateInfoList);
            m_currShipTypeGuildTemplateInfoList = GetCurrShipTypeCustomShipTemplateInfoList(m_temporaryShipCustomTemplateInfo, m_guildTemplateInfoList);

            // Set by OnDeleteButtonClick. Only the selection is replaced here; the temporary
            // entry's flags are left as they were.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsOnDeleteShipTemplate))
            {
                if (m_currSelectMenuItemShipCustomTemplateInfo != null)
                {
                    m_currSelectMenuItemShipCustomTemplateInfo = GetDefaultShipTemplateInfoByCurrInfo(m_currSelectMenuItemShipCustomTemplateInfo);
                    if (m_currSelectMenuItemShipCustomTemplateInfo != null)
                    {
                        EnablePipelineStateMask(PipeLineStateMaskType.IsExpandMenuTreeToSelect);
                    }
                }
            }
            else
            {
                // Show-all mode searches the presets of every ship type first, then the saved
                // list. When a guild list exists, it is merged into the saved list with LINQ
                // Union, which drops entries equal to ones already present.
                if (m_isShowAllTemplateInfoGroup == true)
                {
                    m_isShowTemporary = true;
                    m_currSelectMenuItemShipCustomTemplateInfo = null;
                    // A loadout with no item in any slot gets no entry of its own; the ship type's
                    // first default template is selected instead. If there is none, the selection
                    // stays null and no expand bit is set.
                    if (CheckIsTemplateInfoAllSlotEmpty(m_temporaryShipCustomTemplateInfo))
                    {
                        m_currSelectMenuItemShipCustomTemplateInfo = GetDefaultShipTemplateInfoByCurrInfo(m_temporaryShipCustomTemplateInfo);
                        m_isShowTemporary = false;
                        m_isSelectTemporary = false;
                        if (m_currSelectMenuItemShipCustomTemplateInfo != null)
                        {
                            EnablePipelineStateMask(PipeLineStateMaskType.IsExpandMenuTreeToSelect);
                        }
                    }
                    else if (CheckIsTemplateInfoInPreTemplateInfoDict(m_temporaryShipCustomTemplateInfo, out var preInfo))
                    {
                        m_currSelectMenuItemShipCustomTemplateInfo = preInfo;
                        m_isShowTemporary = false;
                        m_isSelectTemporary = false;
                        EnablePipelineStateMask(PipeLineStateMaskType.IsExpandMenuTreeToSelect);
                    }
                    else if (CheckIsTemplateInfoInTemplateInfoList(m_guildTemplateInfoList == null ? m_customTemplateInfoList : m_customTemplateInfoList?.Union(m_guildTemplateInfoList)?.ToList(), m_temporaryShipCustomTemplateInfo, out var showInfo))
                    {
                        m_currSelectMenuItemShipCustomTemplateInfo = showInfo;
                        m_isShowTemporary = false;
                        m_isSelectTemporary = false;
                        EnablePipelineStateMask(PipeLineStateMaskType.IsExpandMenuTreeToSelect);
                    }
                }
                else
                {
                    // Single-type mode checks the current type's presets first, then own saved
                    // templates, then guild ones; the first match wins.
                    m_isShowTemporary = true;
                    m_currSelectMenuItemShipCustomTemplateInfo = null;
                    if (CheckIsTemplateInfoAllSlotEmpty(m_temporaryShipCustomTemplateInfo))
                    {
                        m_currSelectMenuItemShipCustomTemplateInfo = GetDefaultShipTemplateInfoByCurrInfo(m_temporaryShipCustomTemplateInfo);
                        m_isShowTemporary = false;
                        m_isSelectTemporary = false;
                        if (m_currSelectMenuItemShipCustomTemplateInfo != null)
                        {
                            EnablePipelineStateMask(PipeLineStateMaskType.IsExpandMenuTreeToSelect);
                        }
                    }
                    else if (CheckIsTemplateInfoInTemplateInfoList(m_currShipTypePreTemplateInfoList, m_temporaryShipCustomTemplateInfo, out var resultInfo))
                    {
                        m_currSelectMenuItemShipCustomTemplateInfo = resultInfo;
                        m_isShowTemporary = false;
                        m_isSelectTemporary = false;
                        EnablePipelineStateMask(PipeLineStateMaskType.IsExpandMenuTreeToSelect);
                    }
                    else if (CheckIsTemplateInfoInTemplateInfoList(m_currShipTypeTemplateInfoList, m_temporaryShipCustomTemplateInfo, out resultInfo))
                    {
                        m_currSelectMenuItemShipCustomTemplateInfo = resultInfo;
                        m_isShowTemporary = false;
                        m_isSelectTemporary = false;
                        EnablePipelineStateMask(PipeLineStateMaskType.IsExpandMenuTreeToSelect);
                    }
                    else if (CheckIsTemplateInfoInTemplateInfoList(m_currShipTypeGuildTemplateInfoList, m_temporaryShipCustomTemplateInfo, out resultInfo))
                    {
                        m_currSelectMenuItemShipCustomTemplateInfo = resultInfo;
                        m_isShowTemporary = false;
                        m_isSelectTemporary = false;
                        EnablePipelineStateMask(PipeLineStateMaskType.IsExpandMenuTreeToSelect);
                    }
                }

                // Still true only when no branch above matched the temporary loadout.
                if (m_isShowTemporary)
                {
                    EnablePipelineStateMask(PipeLineStateMaskType.IsExpandMenuTreeToTemporaryShipLevel);
                }
            }

        }

        protected override bool IsNeedLoadDynamicRes()
        {
            // Set by IsNeedUpdateDataCache and by menu item clicks.
            return IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsNeedLoadDynamicRes);
        }

        /// <summary>
        /// Collects icon paths for the pipeline to load. The shared ship-type and common item icons
        /// are added only on the first pipeline run, then the icons of the selected and temporary
        /// templates. Duplicates are not removed: a selected template equal to the temporary one
        /// adds the same paths twice.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resList = new List<string>();
            if (m_currPipeLineCtx.m_isInitPipeLine == true)
            {
                StoreItemUIHelper.CollectShipTypeIconResPath(resList);
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resList);
            }
            if (m_currSelectMenuItemShipCustomTemplateInfo != null)
            {
                CollectAllResourceFromShipCustomTemplateList(m_currSelectMenuItemShipCustomTemplateInfo, resList);
            }
            CollectAllResourceFromShipCustomTemplateList(m_temporaryShipCustomTemplateInfo, resList);
            return resList;
        }

        /// <summary>
        /// A null list adds nothing; each entry goes through the single-template overload.
        /// </summary>
        protected void CollectAllResourceFromShipCustomTemplateList(List<ShipCustomTemplateInfo> infoList, List<string> resList)
        {
            if (infoList == null)
            {
                return;
            }
            foreach (ShipCustomTemplateInfo info in infoList)
            {
                CollectAllResourceFromShipCustomTemplateList(info, resList);
            }
        }

        /// <summary>
        /// Adds the ship icon, then one path for each nonzero item in a slot. High slots hold a
        /// weapon and ammo with their own item types; middle and low slots hold bare config ids,
        /// always read as Equip. Example: high slots {ItemId 10, AmmoItemId 0} and {ItemId 10,
        /// AmmoItemId 20} with middle slots [0, 30] add ship, 10, 10, 20 and 30, five paths in all.
        /// </summary>
        protected void CollectAllResourceFromShipCustomTemplateList(ShipCustomTemplateInfo info, List<string> resList)
        {
            if (info == null)
            {
                return;
            }
            resList.Add(ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Ship, info.m_shipConfId));
            foreach (var slotInfo in info.m_highSlot)
            {
                if (slotInfo != null)
                {
                    if (slotInfo.ItemId != 0)
                    {
                        resList.Add(ClientStoreItemBaseHelper.GetItemIconResFullPath(slotInfo.ItemType, slotInfo.ItemId));
                    }
                    if (slotInfo.AmmoItemId != 0)
                    {
                        resList.Add(ClientStoreItemBaseHelper.GetItemIconResFullPath(slotInfo.AmmoItemType, slotInfo.AmmoItemId));
                    }
                }
            }
            foreach (int middleSlotInfo in info.m_middleSlot)
            {
                if (middleSlotInfo != 0)
                {
                    resList.Add(ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Equip, middleSlotInfo));
                }
            }
            foreach (int lowSlotInfo in info.m_lowSlot)
            {
                if (lowSlotInfo != 0)
                {
                    resList.Add(ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Equip, lowSlotInfo));
                }
            }
        }

        /// <summary>
        /// Wires button, toggle and event handlers onto the six controllers by array index. Both
        /// menu trees take the main controller's toggle group for their leaf items and report
        /// clicks to the same handlers. The guild header and the guild save button start hidden,
        /// and only the self header gets a click handler.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as ShipCustomTemplateUIController;
                if (m_mainCtrl != null)
                {
                    m_mainCtrl.SetButtonClickListener("m_backButton", OnBackButtonClick);
                    m_mainCtrl.SetButtonClickListener("m_saveButton", OnSaveButtonClick);
                    m_mainCtrl.SetButtonClickListener("m_deleteButton", OnDeleteButtonClick);
                    m_mainCtrl.SetButtonClickListener("m_shareButton", OnShareButtonClick);
                    m_mainCtrl.SetButtonClickListener("m_applyButton", OnApplyButtonClick);
                    m_mainCtrl.SetButtonClickListener("m_renameButton", OnRenameButtonClick);
                    m_mainCtrl.SetButtonClickListener("m_purchaseButton", OnPurchaseButtonClick);
                    m_mainCtrl.SetButtonClickListener("m_saveGuildButton", OnSaveGuildButtonClick);
                    
                    m_mainCtrl.SetToggleValueChangedListener("m_showAllTemplateGroupToggle", OnShowAllTemplateGroupToggleValueChange);
                    m_mainCtrl.SetToggleValueChangedListener("m_temporaryMenuItemToggle", OnTemporaryShipCustomInfoItemClick);

                    m_mainCtrl.SetButtonClickListener("m_selfMenuItemBtn", ShowSelfMenu);
                    m_mainCtrl.SetButtonClickListener("m_unloadItemWarningConfirmButton", OnUnloadItemWarningConfirmButtonClick);
                    m_mainCtrl.SetButtonClickListener("m_unloadItemWarningCancelButton", OnUnloadItemWarningCancelButtonClick);
                    m_mainCtrl.SetButtonClickListener("m_renameConfirmButton", OnRenamePanelConfirmButtonClick);
                    m_mainCtrl.SetButtonClickListener("m_renameCancelButton", OnRenamePanelCancelButtonClick);
                    m_mainCtrl.EventOnShipIconClick += OnShipIconClick;
                    // Header texts come from the string table by id.
                    m_mainCtrl.m_selfMenuItemText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ShipCustomConfigSelf);
                    m_mainCtrl.m_guildMenuItemText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ShipCustomConfigGuild);

                    m_mainCtrl.m_saveGuildButton.gameObject.SetActive(false);
                }
            }
            // The as cast gives null if the controller at this index is another type, and the
            // setup block is then skipped.
            m_selfMenuTreeCtrl = m_uiCtrlArray[1] as ShipTemplateMenuTreeRootUIController;
            if ((m_selfMenuTreeCtrl != null) && (m_mainCtrl != null))
            {
                m_selfMenuTreeCtrl.m_menuLeafItemToggleGroup = m_mainCtrl.m_toggleGroup;
                m_selfMenuTreeCtrl.SetToggles();
                m_selfMenuTreeCtrl.EventOnShipTemplateInfoMenuItemClick += OnShipTemplateInfoMenuItemClick;
                m_selfMenuTreeCtrl.EventOnMenuItemShipLevelExpand += OnMenuItemShipLevelExpand;

                // The tree headers start in the open state.
                m_mainCtrl.m_selfMenuItemStat.SetToUIStateExtra(StateOpen, false, true);
            }
            m_guildMenuTreeCtrl = m_uiCtrlArray[2] as ShipTemplateMenuTreeRootUIController;
            if ((m_guildMenuTreeCtrl != null) && (m_mainCtrl != null))
            {
                m_guildMenuTreeCtrl.m_menuLeafItemToggleGroup = m_mainCtrl.m_toggleGroup;
                m_guildMenuTreeCtrl.SetToggles();
                m_guildMenuTreeCtrl.EventOnShipTemplateInfoMenuItemClick += OnShipTemplateInfoMenuItemClick;
                m_guildMenuTreeCtrl.EventOnMenuItemShipLevelExpand += OnMenuItemShipLevelExpand;

                m_mainCtrl.m_guildMenuItemStat.SetToUIStateExtra(StateOpen, false, true);
                m_mainCtrl.m_guildMenuItemStat.gameObject.SetActive(false);
            }
            // Item clicks in the slot panel open the item popup; buy clicks lead to the auction
            // task.
            m_allSlotGroupCtrl = m_uiCtrlArray[3] as ShipTemplateAllSlotGroupUIController;
            if (m_allSlotGroupCtrl != null)
            {
                m_allSlotGroupCtrl.EventOnItemClick += OnItemClick;
                m_allSlotGroupCtrl.EventOnItemBuyClick += OnItemBuyClick;
            }

            // Confirm and cancel proceed with or close the buy-missing-items panel; item clicks
            // show item details.
            m_buyLackItemPanelCtrl = m_uiCtrlArray[4] as ShipTemplateInfoBuyLackItemPanelUIController;
            if (m_buyLackItemPanelCtrl != null)
            {
                m_buyLackItemPanelCtrl.SetButtonClickListener("m_buyLackItemConfirmButton", OnBuyLackItemConfirmButtonClick);
                m_buyLackItemPanelCtrl.SetButtonClickListener("m_buyLackItemCancelButton", OnBuyLackItemCancelButtonClick);
                m_buyLackItemPanelCtrl.EventOnItemClick += OnBuyItemClick;
            }

            m_popWndCtrl = m_uiCtrlArray[5] as ShipCustomTemplatePopupWndUIController;
         
            // This subscription is added on every controller init. Any earlier one is removed
            // first, and OnStop removes it.
            PlayerContext.OnGuildShipTemplateUpdated -= OnGuildTemplateUpdated;
            PlayerContext.OnGuildShipTemplateUpdated += OnGuildTemplateUpdated;
        }

        protected override void OnStop()
        {
            // Removing the handler on stop matches the add in InitAllUIControllers, so a stopped
            // task no longer receives guild template updates.
            PlayerContext.OnGuildShipTemplateUpdated -= OnGuildTemplateUpdated;
            base.OnStop();
        }

        /// <summary>
        /// Reruns the pipeline only when the guild data reports a change; no mask bits are added
        /// here.
        /// </summary>
        protected void OnGuildTemplateUpdated(bool hasUpdate)
        {
            if (hasUpdate)
            {
                StartUpdatePipeLine();
            }
        }

        /// <summary>
        /// Toggles the self menu tree. An open header closes and hides the tree. Otherwise the tree
        /// first re-checks its last selected entry against the temporary and selected templates,
        /// then opens and shows.
        /// </summary>
        protected void ShowSelfMenu(UIControllerBase ctrl)
        {
            CommonUIStateController stat = ((ShipCustomTemplateUIController)ctrl).m_selfMenuItemStat;

            if (stat.CheckCurrentState(StateOpen))
            {
                stat.SetToUIStateExtra(StateClose, false, true);
                m_selfMenuTreeCtrl.gameObject.SetActive(false);
            }
            else
            {
                m_selfMenuTreeCtrl.CheckLastSelectedItem(m_temporaryShipCustomTemplateInfo,m_currSelectMenuItemShipCustomTemplateInfo);
                stat.SetToUIStateExtra(StateOpen, false, true);
                m_selfMenuTreeCtrl.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Same toggle for the guild tree and its header.
        /// </summary>
        protected void ShowGuildMenu(UIControllerBase ctrl)
        {
            CommonUIStateController stat = ((ShipCustomTemplateUIController)ctrl).m_guildMenuItemStat;

            if (stat.CheckCurrentState(StateOpen))
            {
                stat.SetToUIStateExtra(StateClose, false, true);
                m_guildMenuTreeCtrl.gameObject.SetActive(false); 
            }
            else
            {
                m_guildMenuTreeCtrl.CheckLastSelectedItem(m_temporaryShipCustomTemplateInfo, m_currSelectMenuItemShipCustomTemplateInfo);
                stat.SetToUIStateExtra(StateOpen, false, true);
                m_guildMenuTreeCtrl.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Mask bits decide which parts refresh: the ship's equipped item list, the detail panels
        /// for the current template, the menu trees and their expansion. Each of the three modal
        /// panels gets a show or close process depending on its flag. All processes are gathered
        /// with the popup window's show process into one parallel process and played together. The
        /// purchase button is set on every run from the guild purchase-order permission.
        /// </summary>
        protected override void UpdateView()
        {
            m_isDuringUpdateView = true;
            // The user guide trigger fires only on the first run and on resume, not on in-place
            // refreshes.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterShipHangarConfigUI);
            }
            var seq = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { });

            seq.AddChild(m_popWndCtrl. CreatePopupWndWindowProcess(true, false, false, UIProcess.ProcessExecMode.Parallel));

            // If setting the toggle fires its change handler, that handler returns early because
            // m_isDuringUpdateView is set.
            m_mainCtrl.SetShowAllTemplateGroupToggleState(m_isShowAllTemplateInfoGroup);
  
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateEquipItemInShip))
            {
                UpdateShipEquipedItem();
            }
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateSelect))
            {
                // The needed-items list follows the selected template, or the temporary one when
                // nothing is selected.
                UpdateNeedItemForTemplete(m_currSelectMenuItemShipCustomTemplateInfo ?? m_temporaryShipCustomTemplateInfo);

                if (m_isSelectTemporary == true)
                {
                    // The temporary template counts as applied whenever the task has a real ship.
                    bool isTemporaryShipCustomTemplateApplied = m_shipInstanceId != 0 ? true : false;
                    bool isTemporaryShipCustomTemplateSharable = (m_shipInstanceId != 0 && !isTemporaryShipCustomTemplateApplied) ? true : false;
                    m_mainCtrl.UpdateShipCustomTemplate(m_temporaryShipCustomTemplateInfo, m_isSelectTemporary, m_isShowTemporary,
                        isTemporaryShipCustomTemplateApplied, isTemporaryShipCustomTemplateSharable, m_dynamicResCacheDict);
                    m_allSlotGroupCtrl.UpdateShipTemplateWeaponEquipGroup(m_temporaryShipCustomTemplateInfo, m_dynamicResCacheDict);
                }
                else
                {
                    // A saved template counts as applied when it equals the ship's current
                    // loadout, and as shareable when it is for the same ship type but not applied.
                    // A successful apply sets the temporary template to the applied one, which
                    // makes the applied flag true for that template.
                    bool isShowShipCustomTemplateApplied = (m_shipInstanceId != 0 && CommonUIUtil.IsTheSameShipTeplateInfo(m_temporaryShipCustomTemplateInfo, m_currSelectMenuItemShipCustomTemplateInfo)) ? true : false;
                    bool isShowShipCustomTemplateSharable = (m_shipInstanceId != 0 && !isShowShipCustomTemplateApplied && IsTheSameTypeShipTemplateInfo(m_temporaryShipCustomTemplateInfo, m_currSelectMenuItemShipCustomTemplateInfo)) ? true : false;
                    m_mainCtrl.UpdateShipCustomTemplate(m_currSelectMenuItemShipCustomTemplateInfo, m_isSelectTemporary, m_isShowTemporary,
                         isShowShipCustomTemplateApplied, isShowShipCustomTemplateSharable, m_dynamicResCacheDict);
                    m_allSlotGroupCtrl.UpdateShipTemplateWeaponEquipGroup(m_currSelectMenuItemShipCustomTemplateInfo, m_dynamicResCacheDict);
                }
            }
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateMenuTree))
            {
                // Show-all fills both trees from all preset and saved lists. Otherwise each tree
                // gets only the current ship type, and the guild tree gets no presets.
                if (m_isShowAllTemplateInfoGroup == true)
                {
                    m_selfMenuTreeCtrl.UpdateAllShipTemplateMenuTree(m_preTemplateInfoDict, m_customTemplateInfoList, m_dynamicResCacheDict);
                    m_guildMenuTreeCtrl.UpdateAllShipTemplateMenuTree(m_preTemplateInfoDict, m_guildTemplateInfoList, m_dynamicResCacheDict);
                }
                else
                {
                    m_selfMenuTreeCtrl.UpdateOneShipLevelTree(m_currShipTypePreTemplateInfoList, m_currShipTypeTemplateInfoList, m_dynamicResCacheDict);
                    m_guildMenuTreeCtrl.UpdateOneShipLevelTree(null, m_currShipTypeGuildTemplateInfoList, m_dynamicResCacheDict);
                }
            }
            // Expanding to the selection wins. The temporary ship level is expanded only when the
            // selection bit is not set, and then with false as the last argument.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsExpandMenuTreeToSelect))
            {
                m_selfMenuTreeCtrl.ExpandMenuItemToShipTemplateItem(m_currSelectMenuItemShipCustomTemplateInfo, m_temporaryShipCustomTemplateInfo, m_dynamicResCacheDict, true);
                m_guildMenuTreeCtrl.ExpandMenuItemToShipTemplateItem(m_currSelectMenuItemShipCustomTemplateInfo, m_temporaryShipCustomTemplateInfo, m_dynamicResCacheDict, true);
            }
            else if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsExpandMenuTreeToTemporaryShipLevel))
            {
                m_selfMenuTreeCtrl.ExpandMenuItemToShipTemplateItem(m_temporaryShipCustomTemplateInfo, m_temporaryShipCustomTemplateInfo, m_dynamicResCacheDict, false);
                m_guildMenuTreeCtrl.ExpandMenuItemToShipTemplateItem(m_temporaryShipCustomTemplateInfo, m_temporaryShipCustomTemplateInfo, m_dynamicResCacheDict, false);
            }
            // The panel is filled with the lack list and money written by
            // CheckShipCustomTemplateApply in OnApplyButtonClickImp.
            if (m_isShowBuyLackItemPanel)
            {
                seq.AddChild(m_buyLackItemPanelCtrl.CreateBuyLackWindowShowProcess(false, true, UIProcess.ProcessExecMode.Parallel));
                m_buyLackItemPanelCtrl.UpdateBuyLackItemPanel(m_lackBindMoneyBuyableItemList, m_buyLackItemNeedMoney, m_dynamicResCacheDict);
            }
            else
            {
                seq.AddChild(m_buyLackItemPanelCtrl.CreateBuyLackWindowCloseProcess(false, false, UIProcess.ProcessExecMode.Parallel));
            }
            if (m_isShowRenamePanel)
            {
                seq.AddChild(m_mainCtrl.CreateRenameWindowShowProcess(false, true, UIProcess.ProcessExecMode.Parallel));
            }
            else
            {
                seq.AddChild(m_mainCtrl.CreateRenameWindowCloseProcess(false, false, UIProcess.ProcessExecMode.Parallel));
            }
            if (m_isShowUnloadItemWarningPanel)
            {
                seq.AddChild(m_mainCtrl.CreateWarningWindowShowProcess(false, true, UIProcess.ProcessExecMode.Parallel));
            }
            else
            {
                seq.AddChild(m_mainCtrl.CreateWarningWindowCloseProcess(false, false, UIProcess.ProcessExecMode.Parallel));
            }

            PlayUIProcess(seq, true);

            // The permission is re-read on every view update, so a change in guild rights shows on
            // the next refresh.
            m_mainCtrl.m_purchaseButton.gameObject.SetActive(PlayerContext.GetLBGuild().CheckGuildPermission(GuildPermission.GuildPermission_GuildPurchaseOrderManage));
        }

        protected override void ClearContextOnUpdateViewEnd()
        {
            // Re-enables the callbacks that UpdateView blocked.
            m_isDuringUpdateView = false;
            base.ClearContextOnUpdateViewEnd();
        }


        #region MainCtrl事件

        protected void OnBackButtonClick(UIControllerBase ctrl)
        {
            OnBackButtonClickImp(null);
        }

        /// <summary>
        /// Plays the popup close process first and pauses in its end callback. A returnable intent
        /// goes back to its previous task; a ship hangar target is first told to refresh a single
        /// ship and that ship data changed. Without a returnable intent the task stays paused, and
        /// onEnd, if given, gets false.
        /// </summary>
        protected void OnBackButtonClickImp(Action<bool> onEnd)
        {
            PlayUIProcess(m_popWndCtrl.CreatePopupWndWindowProcess(false, false, true, UIProcess.ProcessExecMode.Parallel), true, (p, r) =>
            {
                Pause();

                var intent = m_currIntent as UIIntentReturnable;
                if (intent != null)
                {
                    if (intent.PrevTaskIntent.TargetTaskName == ShipHangarUITask.TaskName)
                    {
                        ((UIIntentCustom)intent.PrevTaskIntent).SetParam(ShipHangarUITask.ParamKey_ShipListRefreshMode, ShipHangarUITask.ShipListRefreshMode_RefreshSingle);
                        ((UIIntentCustom)intent.PrevTaskIntent).SetParam(ShipHangarUITask.ParamKey_IsShipDataChanged, true);
                    }
                    UIManager.Instance.ReturnUITask(intent.PrevTaskIntent, onEnd);
                }
                else if (onEnd != null)
                {
                    onEnd(false);
                }
            });
        }

        /// <summary>
        /// Ignored while UpdateView sets the toggle. Turning show-all on only expands the tree to a
        /// saved selection. Turning it off keeps a saved selection only when it is for the
        /// temporary template's ship type, since the single-type tree lists no other type;
        /// otherwise the temporary template becomes the selection. Either way the menu tree is
        /// rebuilt from the lists already cached.
        /// </summary>
        protected void OnShowAllTemplateGroupToggleValueChange(UIControllerBase ctrl, bool isOn)
        {
            if (m_isDuringUpdateView)
            {
                return;
            }
            m_isShowAllTemplateInfoGroup = isOn;
            if (m_isShowAllTemplateInfoGroup == true)
            {
                if (m_isSelectTemporary)
                {
                }
                else
                {
                    EnablePipelineStateMask(PipeLineStateMaskType.IsExpandMenuTreeToSelect);
                }
            }
            else
            {
                if (m_isSelectTemporary == false)
                {
                    if (m_currSelectMenuItemShipCustomTemplateInfo != null)
                    {
                        if (m_currSelectMenuItemShipCustomTemplateInfo.m_shipConfId == m_temporaryShipCustomTemplateInfo.m_shipConfId)
                        {
                            EnablePipelineStateMask(PipeLineStateMaskType.IsExpandMenuTreeToSelect);
                        }
                        else
                        {
                            // Example: with a temporary template for ship config 100 and a
                            // selected preset for ship 200, switching to single-type view drops
                            // the selection and shows the temporary template.
                            m_isSelectTemporary = true;
                            m_currSelectMenuItemShipCustomTemplateInfo = null;
                        }
                    }
                }
            }
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateMenuTree);
            StartUpdatePipeLine();
        }

        /// <summary>
        /// 暂时用来存储临时的星舰配置
        /// </summary>
        protected void OnSaveButtonClick(UIControllerBase ctrl)
        {
            // Saving applies only to the temporary template; the error log and return guard every
            // other state.
            if (m_isSelectTemporary == false)
            {
                Debug.LogError("OnSaveButtonClick error: m_isSelectTemporary = false, state error");
                return;
            }
            // A name given earlier through Rename is reused. Otherwise the rename panel opens
            // first, and its confirm sends the save.
            if (m_isChangedNameBeforeSaveTemplate == true)
            {
                SendSaveTemporaryShipCustomTemplate();
            }
            else
            {
                m_isShowRenamePanel = true;
                m_isChangeNameWhenSaveTemplate = true;
                StartUpdatePipeLine(null, true);
            }
        }

        protected void OnSaveGuildButtonClick(UIControllerBase ctrl)
        {
            if (m_isSelectTemporary == false)
            {
                Debug.LogError("OnSaveGuildButtonClick error: m_isSelectTemporary = false, state error");
                return;
            }
        }

        protected void OnPurchaseButtonClick(UIControllerBase ctrl)
        {
            // The purchase order task gets the selected template or, if none, the temporary one,
            // and this task pauses behind it.
            PurchaseOrderUITask.StartTask(CurrentIntent, m_currSelectMenuItemShipCustomTemplateInfo ?? m_temporaryShipCustomTemplateInfo);
            Pause();
        }

        protected void OnDeleteButtonClick(UIControllerBase ctrl)
        {
            // Only a selected template can be deleted, and it is removed by its m_index.
            if (m_currSelectMenuItemShipCustomTemplateInfo == null)
            {
                return;
            }
            int index = m_currSelectMenuItemShipCustomTemplateInfo.m_index;

            ShipCustomTemplateRemoveReqNetTask reqTask = new ShipCustomTemplateRemoveReqNetTask(index);
            reqTask.EventOnStop += (Task task) =>
            {
                ShipCustomTemplateRemoveReqNetTask netTask = task as ShipCustomTemplateRemoveReqNetTask;
                // On a network error the callback returns with no message and no refresh.
                if (netTask == null || netTask.IsNetworkError)
                {
                    return;
                }

                if (netTask.Result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(netTask.Result, true);
                }
                else
                {
                    // IsOnDeleteShipTemplate makes UpdateDataCache replace the deleted selection
                    // with a default template of the same ship type.
                    EnablePipelineStateMask(PipeLineStateMaskType.IsNeedUpdateDataCache);
                    EnablePipelineStateMask(PipeLineStateMaskType.IsOnDeleteShipTemplate);
                    EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateMenuTree);
                    EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelect);
                    StartUpdatePipeLine();
                }
            };
            reqTask.Start();
        }

        protected void OnApplyButtonClick(UIControllerBase ctrl)
        {
            // SendApplyShipCustomTemplate disables input while an apply request is pending, so
            // clicks during that time are dropped.
            if (IsUIInputEnable == false)
            {
                return;
            }

            OnApplyButtonClickImp(null);
        }

        /// <summary>
        /// Checks the selected template against the ship before sending. No ship means false at
        /// once, and a temporary selection skips the check. Results OK and -1514 both continue.
        /// Unbuyable items block the apply when any is equipment or a weapon; otherwise a message
        /// box asks the user. With nothing missing, the request is sent and receives onEnd. Buyable
        /// missing items open the buy panel. All other paths reach the end and call onEnd(false) at
        /// once, even while a panel or message box is open.
        /// </summary>
        protected void OnApplyButtonClickImp(Action<bool> onEnd)
        {
            if (m_shipInstanceId == 0)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            if (m_currSelectMenuItemShipCustomTemplateInfo != null)
            {
                // 不是默认模板信息（可修改）
                var staticData = PlayerContext.GetLBShipCustomTemplate() as LogicBlockShipCustomTemplateClient;
                if (staticData != null)
                {
                    int result;
                    // The first argument is true for templates that cannot be deleted. The lack
                    // list and money go straight into the fields the buy panel reads in
                    // UpdateView.
                    staticData.CheckShipCustomTemplateApply(!m_currSelectMenuItemShipCustomTemplateInfo.m_canBeDelete, m_currSelectMenuItemShipCustomTemplateInfo.m_index,
                        m_shipInstanceId, out ShipCustomTemplateInfo _, out m_lackBindMoneyBuyableItemList, out m_buyLackItemNeedMoney, out List<ItemInfo> unbuyableItemList, out result);
                    if (result == (int)ErrorCodes.OK || result == -1514)
                    {
                        if (unbuyableItemList != null && unbuyableItemList.Count > 0)
                        {
                            // 如果有不能购买的物品，弹窗提示
                            bool isHasEquipInItems = false;
                            // One equipment or weapon entry is enough to choose the tip over the
                            // message box.
                            foreach (var item in unbuyableItemList)
                            {
                                if (item.m_type == StoreItemType.StoreItemType_Equip || item.m_type == StoreItemType.StoreItemType_Weapon)
                                {
                                    isHasEquipInItems = true;
                                    break;
                                }
                            }
                            if (isHasEquipInItems == true)
                            {
                                //已有物品装配不足，无法应用设定，请自行前往商城购买装备
                                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_ShipCustomTemplateBuyItemFromMall);
                            }
                            else
                            {
                                //弹出消息框：弹药补给不充足， 是否卸下现有己方弹药替换
                                MsgBoxUITask.ShowMsgBox(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_AmmoNotEnoughWhenApplyShipTemplate), () =>
                                   {
                                       m_isShowBuyLackItemPanel = false;
                                       m_isShowUnloadItemWarningPanel = false;

                                       // This path sends with a null callback, so the caller's
                                       // onEnd is not tied to this request.
                                       SendApplyShipCustomTemplate(null);
                                   }, null);
                            }
                        }
                        else
                        {
                            // A null or empty lack list means everything needed is already owned.
                            if (m_lackBindMoneyBuyableItemList == null || m_lackBindMoneyBuyableItemList.Count == 0)
                            {
                                m_isShowBuyLackItemPanel = false;
                                m_isShowUnloadItemWarningPanel = false;
                                //可发送模板配置
                                SendApplyShipCustomTemplate(onEnd);
                                return;
                            }
                            else
                            {
                                //存在缺少弹药，且需要购买，在这里弹出购买弹药的界面。
                                if (m_lackBindMoneyBuyableItemList != null && m_lackBindMoneyBuyableItemList.Count > 0)
                                {
                                    // The lack list and money stay in their fields for the buy
                                    // panel's confirm.
                                    m_isShowBuyLackItemPanel = true;
                                    StartUpdatePipeLine(null, true);
                                }
                            }
                        }
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                    }
                }
            }
            
            if (onEnd != null)
            {
                onEnd(false);
            }
        }

        /// <summary>
        /// Shares the template the detail panels show: the temporary one, or the selected one when
        /// set.
        /// </summary>
        protected void OnShareButtonClick(UIControllerBase ctrl)
        {
            if (m_isSelectTemporary == true)
            {
                ChatLinkSendUITask.SendShipCustomTemplateInfoChatLink(m_temporaryShipCustomTemplateInfo);
            }
            else
            {
                if (m_currSelectMenuItemShipCustomTemplateInfo != null)
                {
                    ChatLinkSendUITask.SendShipCustomTemplateInfoChatLink(m_currSelectMenuItemShipCustomTemplateInfo);
                }
            }
        }

        /// <summary>
        /// Opened without the save flag, so confirming only renames.
        /// </summary>
        protected void OnRenameButtonClick(UIControllerBase ctrl)
        {
            m_isShowRenamePanel = true;
            StartUpdatePipeLine(null, true);
        }

        /// <summary>
        /// A picked saved or preset template becomes the selection, and IsNeedLoadDynamicRes loads
        /// its icons before the view refresh. Events raised during UpdateView are ignored.
        /// </summary>
        protected void OnShipTemplateInfoMenuItemClick(ShipCustomTemplateInfo info)
        {
            if (m_isDuringUpdateView)
            {
                return;
            }
            m_isSelectTemporary = false;
            m_currSelectMenuItemShipCustomTemplateInfo = info;
            EnablePipelineStateMask(PipeLineStateMaskType.IsNeedLoadDynamicRes);
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelect);
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Both trees are handed the same expanded menu item together with the current templates.
        /// </summary>
        protected void OnMenuItemShipLevelExpand(CommonMenuItemUIController menuItemCtrl)
        {
            m_selfMenuTreeCtrl.SetCurrTemplateInfoUnderShipLevelMenuItem(menuItemCtrl, m_temporaryShipCustomTemplateInfo, m_currSelectMenuItemShipCustomTemplateInfo);
            m_guildMenuTreeCtrl.SetCurrTemplateInfoUnderShipLevelMenuItem(menuItemCtrl, m_temporaryShipCustomTemplateInfo, m_currSelectMenuItemShipCustomTemplateInfo);
        }

        /// <summary>
        /// The item's visual state follows the toggle even during UpdateView; only the selection
        /// logic is guarded. Turning the toggle off changes no selection.
        /// </summary>
        protected void OnTemporaryShipCustomInfoItemClick(UIControllerBase ctrl, bool isOn)
        {
            ((ShipCustomTemplateUIController)ctrl).m_temporaryMenuItemCtrl.SetToUIStateExtra(isOn ? Choose : Normal, false, true);
            if (m_isDuringUpdateView)
            {
                return;
            }
            if (isOn == true)
            {
                m_isSelectTemporary = true;
                m_currSelectMenuItemShipCustomTemplateInfo = null;       
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelect);
                StartUpdatePipeLine();
            }
        }
        #endregion

        #region RenamePanel事件
        /// <summary>
        /// Background and cancel both close the panel and drop the save flag, so a later Rename
        /// confirm does not send a save.
        /// </summary>
        protected void OnRenamePanelBackGroundButtonClick(UIControllerBase ctrl)
        {
            m_isShowRenamePanel = false;
            m_isChangeNameWhenSaveTemplate = false;
            StartUpdatePipeLine();
        }
        protected void OnRenamePanelCancelButtonClick(UIControllerBase ctrl)
        {
            m_isShowRenamePanel = false;
            m_isChangeNameWhenSaveTemplate = false;
            StartUpdatePipeLine();
        }
        /// <summary>
        /// An invalid name returns with the panel still open. For the temporary template the name
        /// is set locally; when the panel came from Save, the save request follows, otherwise the
        /// name is kept for a later Save. A saved template is renamed on the server by m_index, and
        /// the panel closes only on success.
        /// </summary>
        protected void OnRenamePanelConfirmButtonClick(UIControllerBase ctrl)
        {
            if (CommonUIUtil.CheckShipCustomTempleteNameValid(m_mainCtrl.m_renameInpuField.text) == false)
            {
                return;
            }
            if (m_isSelectTemporary == true)
            {
                if (m_isChangeNameWhenSaveTemplate == true)
                {
                    m_isShowRenamePanel = false;
                    m_isChangeNameWhenSaveTemplate = false;
                    m_temporaryShipCustomTemplateInfo.m_name = m_mainCtrl.m_renameInpuField.text;

                    SendSaveTemporaryShipCustomTemplate();
                }
                else
                {
                    m_isShowRenamePanel = false;
                    // Lets OnSaveButtonClick send at once without asking for a name again.
                    m_isChangedNameBeforeSaveTemplate = true;
                    m_temporaryShipCustomTemplateInfo.m_name = m_mainCtrl.m_renameInpuField.text;
                    EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateMenuTree);
                    EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelect);
                    EnablePipelineStateMask(PipeLineStateMaskType.IsExpandMenuTreeToTemporaryShipLevel);
                    StartUpdatePipeLine();
                }
            }
            else if (m_currSelectMenuItemShipCustomTemplateInfo == null)
            {
                // Neither temporary nor selected: the panel just closes.
                m_isShowRenamePanel = false;
                StartUpdatePipeLine();
            }
            else
            {
                ShipCustomTemplateUpdateReqNetTask netTask = new ShipCustomTemplateUpdateReqNetTask(m_currSelectMenuItemShipCustomTemplateInfo.m_index, m_mainCtrl.m_renameInpuField.text);
                netTask.EventOnStop += (Task task) =>
                {
                    ShipCustomTemplateUpdateReqNetTask reqTask = task as ShipCustomTemplateUpdateReqNetTask;
                    if (reqTask == null || reqTask.IsNetworkError)
                    {
                        return;
                    }
                    // On a server error the tip shows and the panel stays open with the typed
                    // name.
                    if (reqTask.Result != (int)ErrorCodes.OK)
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(reqTask.Result, true);
                    }
                    else
                    {
                        m_isShowRenamePanel = false;
                        EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateMenuTree);
                        EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelect);
                        EnablePipelineStateMask(PipeLineStateMaskType.IsExpandMenuTreeToSelect);
                        StartUpdatePipeLine();
                    }
                };
                netTask.Start();
            }
        }
        #endregion

        #region BuyLackItemPanel事件
        protected void OnBuyLackItemBackGroundButtonClick(UIControllerBase ctrl)
        {

        }

        protected void OnBuyLackItemCancelButtonClick(UIControllerBase ctrl)
        {
            m_isShowBuyLackItemPanel = false;
            StartUpdatePipeLine(null, true);
        }

        /// <summary>
        /// Example: with 900 bind money and 1000.5 needed, the tip with error code -1514 shows and
        /// nothing is sent. Otherwise the apply request is sent directly, and its success callback
        /// closes this panel.
        /// </summary>
        protected void OnBuyLackItemConfirmButtonClick(UIControllerBase ctrl)
        {

            var bindMoney = PlayerContext.GetLBCharacter().GetBindMoney();
            if (bindMoney < m_buyLackItemNeedMoney)
            {
                // 绑定星币不足
                TipWindowUITask.ShowTipWindowWithErrorCode(-1514, true);
                return;
            }

            // 开始购买物品
            SendApplyShipCustomTemplate(null);
        }
        #endregion

        #region UnloadItemWarningPanel事件
        protected void OnUnloadItemWarningBackGroundButtonClick(UIControllerBase ctrl)
        {

        }
        /// <summary>
        /// Cancel only hides the warning; confirm sends the apply request.
        /// </summary>
        protected void OnUnloadItemWarningCancelButtonClick(UIControllerBase ctrl)
        {
            m_isShowUnloadItemWarningPanel = false;
            StartUpdatePipeLine(null, true);
        }
        protected void OnUnloadItemWarningConfirmButtonClick(UIControllerBase ctrl)
        {
            SendApplyShipCustomTemplate(null);
        }

        /// <summary>
        /// A second click on the same item in the same slot type and index closes the popup. Any
        /// other click records the slot and opens the popup at the position the main controller
        /// gives for the item's type.
        /// </summary>
        private void OnItemClick(UIControllerBase ctrl, ShipEquipSlotType slotType, int index)
        {
            Debug.Log("ShipCustomTemplateUITask::OnItemClick");
            var itemInfo = ((CommonItemIconUIController)ctrl).ItemData as ItemInfo;
            if (itemInfo != null && m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(itemInfo.m_type, itemInfo.m_configId) &&
                slotType == m_lastSelectedItemSlotType && index == m_lastSelectedItemIndex)
            {
                CloseItemSimpleInfoPanel();
                return;
            }
            m_lastSelectedItemIndex = index;
            m_lastSelectedItemSlotType = slotType;
            if (itemInfo != null)
            {
                ShowItemSimpleInfoPanel(itemInfo, m_mainCtrl.GetItemSimpleInfoPos(itemInfo.m_type));
            }
        }

        /// <summary>
        /// Needs the trade center function open and the character outside space; in space, a
        /// message asks to enter a station. Otherwise the popup closes, the intent is flagged to
        /// refresh the selection on resume, the task pauses and the auction opens in buy mode for
        /// this shop type. If the auction fails to start, the task resumes.
        /// </summary>
        private void OnItemBuyClick(UIControllerBase ctrl, NpcShopItemType shopType, int index)
        {
            Debug.Log("ShipCustomTemplateUITask::OnItemBuyClick");
            
            if (false == FunctionOpenStateUtil.CheckFunctionOpenNotIncludeAnim(SystemFuncType.SystemFuncType_TradeCenter))
            {
                return;
            }

            if (this.PlayerContext.GetLBCharacter().IsInSpace())
            {
                MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation(false);
                return;
            }

            //进入关闭界面
            PlayUIProcess(m_popWndCtrl.CreatePopupWndWindowProcess(false, false, true, UIProcess.ProcessExecMode.Parallel), true, (p, r) =>
            {
                ((UIIntentCustom)CurrentIntent).SetParam(ParamKeyIsUpdateSelectedShip, true);
                Pause();

                AuctionUITask.StartAuctionUITaskWithPrepare(m_currIntent, AuctionUITask.Mode_Buy, shopType, -1, res =>
                {
                    if (!res)
                    {
                        Resume();
                    }
                }, null, m_backgroundManager);
            });
        }

        /// <summary>
        /// Same toggle as OnItemClick, but without the slot check.
        /// </summary>
        private void OnShipIconClick(UIControllerBase ctrl)
        {
            var itemInfo = ((CommonItemIconUIController)ctrl).ItemData as ItemInfo;
            Debug.Log("ShipCustomTemplateUITask::OnShipIconClick");
            if (itemInfo != null && m_itemSimpleInfoUITask != null &&
                m_itemSimpleInfoUITask.IsTheSameItem(itemInfo.m_type, itemInfo.m_configId))
            {
                CloseItemSimpleInfoPanel();
                return;
            }
            if (itemInfo != null)
            {
                ShowItemSimpleInfoPanel(itemInfo, m_mainCtrl.GetItemSimpleInfoPos(itemInfo.m_type));
            }
        }

        /// <summary>
        /// Toggles the popup for items in the buy-missing-items panel and places it next to the
        /// clicked icon; a null item opens nothing.
        /// </summary>
        private void OnBuyItemClick(UIControllerBase ctrl)
        {
            Debug.Log("ShipCustomTemplateUITask::OnBuyItemClick");
            var itemInfo = ((CommonItemIconUIController)ctrl).ItemData as ItemInfo;
            if (itemInfo != null && m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(itemInfo.m_type, itemInfo.m_configId))
            {
                CloseItemSimpleInfoPanel();
                return;
            }
            Vector3 pos = m_buyLackItemPanelCtrl.GetItemISimpleInfoPos(ctrl.transform as RectTransform, out var posType);
            ShowItemSimpleInfoPanel(itemInfo, pos, posType);
        }
        #endregion
        #region Helper

        /// <summary>
        /// True when no high slot holds a weapon and every middle and low id is zero; ammo alone
        /// does not count. Example: high slots [{ItemId 0, AmmoItemId 7}], middle [0, 0] and low []
        /// give true.
        /// </summary>
        protected bool CheckIsTemplateInfoAllSlotEmpty(ShipCustomTemplateInfo info)
        {
            foreach (var slot in info.m_highSlot)
            {
                if (slot.ItemId != 0)
                {
                    return false;
                }
            }
            foreach (var slot in info.m_middleSlot)
            {
                if (slot != 0)
                {
                    return false;
                }
            }
            foreach (var slot in info.m_lowSlot)
            {
                if (slot != 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Searches the presets of every ship type and returns the first one equal to the template
        /// by CommonUIUtil.IsTheSameShipTeplateInfo; the order follows dictionary enumeration.
        /// </summary>
        protected bool CheckIsTemplateInfoInPreTemplateInfoDict(ShipCustomTemplateInfo info, out ShipCustomTemplateInfo preInfo)
        {
            preInfo = null;
            if (m_preTemplateInfoDict == null)
            {
                return false;
            }

            foreach (var pair in m_preTemplateInfoDict)
            {
                foreach (var subInfo in pair.Value)
                {
                    if (CommonUIUtil.IsTheSameShipTeplateInfo(info, subInfo) == true)
                    {
                        preInfo = subInfo;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first entry equal to the template; a null list gives false.
        /// </summary>
        protected bool CheckIsTemplateInfoInTemplateInfoList(List<ShipCustomTemplateInfo> infoList, ShipCustomTemplateInfo info, out ShipCustomTemplateInfo resultInfo)
        {
            resultInfo = null;
            if (infoList == null)
            {
                return false;
            }
            foreach (var subInfo in infoList)
            {
                if (CommonUIUtil.IsTheSameShipTeplateInfo(subInfo, info) == true)
                {
                    resultInfo = subInfo;
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Rebuilds the fake ship's fit from the template, group by group, then compares total CPU
        /// and power cost with the ship's maxima. Groups past the template's slot count are
        /// emptied, because the getters below return null or 0 there. A missing fake ship gives
        /// -1512, too much CPU gives -418 and too much power gives -419; CPU is checked first.
        /// Example: a fake ship with 3 high groups and a template with 2 high slots ends with two
        /// weapons.
        /// </summary>
        protected bool CheckIsCostEnoughWhenApply(ShipCustomTemplateInfo info, out int errCode)
        {
            errCode = (int)ErrorCodes.OK;
            if (m_fakeStaticShip == null)
            {
                errCode = -1512;
                return false;
            }
            var fakeEquip = m_fakeStaticShip.GetLBWeaponEquip() as LogicBlockShipCompFakeStaticWeaponEquipClient;
            var setupEquip = m_fakeStaticShip.GetLBWeaponEquipSetup() as LogicBlockShipCompFakeWeaponEquipSetupClient4PlayerShip;

            if (fakeEquip != null && setupEquip != null)
            {
                for (int i = 0; i < fakeEquip.GetHighSlotGroupCount(); i++)
                {
                    var confHighSlot = GetConfHighSlotInfoBySlotIndex(info, i);
                    if (confHighSlot == null || confHighSlot.ItemId == 0)
                    {
                        setupEquip.RemoveItemFromSlotGroup(fakeEquip.GetHighSlotGroup(i));
                        continue;
                    }
                    setupEquip.SetItem2SlotGroup(fakeEquip.GetHighSlotGroup(i), confHighSlot.ItemType, confHighSlot.ItemId, false);

                }
            }
            if (fakeEquip != null && setupEquip != null)
            {
                for (int i = 0; i < fakeEquip.GetMiddleSlotGroupCount(); i++)
                {
                    var confMidIndex = GetMiddleSlotItemIdBySlotIndex(info, i);
                    if (confMidIndex == 0)
                    {
                        setupEquip.RemoveItemFromSlotGroup(fakeEquip.GetMiddleSlotGroup(i));
                        continue;
                    }
                    setupEquip.SetItem2SlotGroup(fakeEquip.GetMiddleSlotGroup(i), StoreItemType.StoreItemType_Equip, confMidIndex, false);

                }
            }

            if (fakeEquip != null && setupEquip != null)
            {
                for (int i = 0; i < fakeEquip.GetLowSlotGroupCount(); i++)
                {
                    var lowIndex = GetLowSlotItemIdBySlotIndex(info, i);
                    if (lowIndex == 0)
                    {
                        setupEquip.RemoveItemFromSlotGroup(fakeEquip.GetLowSlotGroup(i));
                        continue;
                    }
                    setupEquip.SetItem2SlotGroup(fakeEquip.GetLowSlotGroup(i), StoreItemType.StoreItemType_Equip, lowIndex, false);

                }
            }

            LogicBlockShipCompStaticBasicCtxClient staticBasicCtxClient = m_fakeStaticShip.GetLBStaticBasicCtx() as LogicBlockShipCompStaticBasicCtxClient;
            if (staticBasicCtxClient != null)
            {
                // Equal cost and maximum pass; only a cost above the maximum fails.
                float cpuMaxValue = staticBasicCtxClient.GetShipCPUMaxVaule();
                float itemCpuCost = m_fakeStaticShip.GetLBWeaponEquipSetupEnv().GetAllItemCostCPU();
                if (cpuMaxValue < itemCpuCost)
                {
                    errCode = -418;
                    return false;
                }
            }

            if (staticBasicCtxClient != null)
            {
                float powerMaxValue = staticBasicCtxClient.GetShipPowerMaxValue();
                float itemPowerCost = m_fakeStaticShip.GetLBWeaponEquipSetupEnv().GetAllItemCostPower();
                if (powerMaxValue < itemPowerCost)
                {
                    errCode = -419;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Example: with 2 high slots, index 2 gives null, which the cost check treats as an empty
        /// group.
        /// </summary>
        protected ConfHighSlotInfo GetConfHighSlotInfoBySlotIndex(ShipCustomTemplateInfo info, int index)
        {
            if (index >= info.m_highSlot.Count)
            {
                return null;
            }
            return info.m_highSlot[index];
        }

        /// <summary>
        /// Returns 0 past the end, which callers treat as an empty slot.
        /// </summary>
        protected int GetMiddleSlotItemIdBySlotIndex(ShipCustomTemplateInfo info, int index)
        {
            if (index >= info.m_middleSlot.Count)
            {
                return 0;
            }
            return info.m_middleSlot[index];
        }

        /// <summary>
        /// Returns 0 past the end, like the middle-slot getter.
        /// </summary>
        protected int GetLowSlotItemIdBySlotIndex(ShipCustomTemplateInfo info, int index)
        {
            if (index >= info.m_lowSlot.Count)
            {
                return 0;
            }
            return info.m_lowSlot[index];
        }

        /// <summary>
        /// Two templates are of the same type when both exist and share m_shipConfId; slot contents
        /// are ignored.
        /// </summary>
        protected bool IsTheSameTypeShipTemplateInfo(ShipCustomTemplateInfo srcInfo, ShipCustomTemplateInfo destInfo)
        {
            if (srcInfo == null || destInfo == null)
            {
                return false;
            }

            // 相同型号就算同类型
            if (srcInfo.m_shipConfId != destInfo.m_shipConfId)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Keeps entries whose m_shipConfId equals currInfo's. It never returns null: a null input
        /// list gives an empty list.
        /// </summary>
        protected List<ShipCustomTemplateInfo> GetCurrShipTypeCustomShipTemplateInfoList(ShipCustomTemplateInfo currInfo, List<ShipCustomTemplateInfo> totalInfoList)
        {
            List<ShipCustomTemplateInfo> retList = new List<ShipCustomTemplateInfo>();
            if (totalInfoList != null)
            {
                foreach (ShipCustomTemplateInfo info in totalInfoList)
                {
                    if (info.m_shipConfId == currInfo.m_shipConfId)
                    {
                        retList.Add(info);
                    }
                }
            }
            return retList;
        }

        /// <summary>
        /// Returns the first default template of currInfo's ship type, or null when currInfo or its
        /// ship config is missing. In show-all mode this is the first preset stored for that ship
        /// id, falling back to the first current-type saved template when the dictionary has no
        /// such key. In single-type mode it is the first current-type preset.
        /// </summary>
        protected ShipCustomTemplateInfo GetDefaultShipTemplateInfoByCurrInfo(ShipCustomTemplateInfo currInfo)
        {
            if (currInfo == null)
            {
                return null;
            }
            ConfigDataSpaceShipInfo shipTypeConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(currInfo.m_shipConfId);
            if (shipTypeConf == null)
            {
                return null;
            }

            if (m_isShowAllTemplateInfoGroup == true)
            {
                if (m_preTemplateInfoDict.TryGetValue(currInfo.m_shipConfId, out List<ShipCustomTemplateInfo> preInfoList))
                {
                    return GetDefaultShipTemplateInfoByCurrInfoFromList(currInfo, preInfoList);
                }
            }
            else
            {
                return GetDefaultShipTemplateInfoByCurrInfoFromList(currInfo, m_currShipTypePreTemplateInfoList);
            }
            return GetDefaultShipTemplateInfoByCurrInfoFromList(currInfo, m_currShipTypeTemplateInfoList);
        }

        /// <summary>
        /// Takes the first entry of the list; an empty list gives null.
        /// </summary>
        protected ShipCustomTemplateInfo GetDefaultShipTemplateInfoByCurrInfoFromList(ShipCustomTemplateInfo currInfo, List<ShipCustomTemplateInfo> infoList)
        {
            if (infoList.Count > 0)
            {
                return infoList[0];
            }
            return null;
        }

        /// <summary>
        /// Sends the selected template for the ship; both are required, otherwise onEnd gets false.
        /// UI input stays off until the response arrives. On success the applied template becomes
        /// the temporary one and the modals close. Data, menu, selection and the ship's equipped
        /// items are refreshed, and onEnd is handed to StartUpdatePipeLine.
        /// </summary>
        protected void SendApplyShipCustomTemplate(Action<bool> onEnd)
        {
            if (m_currSelectMenuItemShipCustomTemplateInfo == null)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }

            if (m_shipInstanceId == 0)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            EnableUIInput(false);
            ShipCustomTemplateApplyReqNetTask reqTask = new ShipCustomTemplateApplyReqNetTask(!m_currSelectMenuItemShipCustomTemplateInfo.m_canBeDelete, m_currSelectMenuItemShipCustomTemplateInfo.m_index, m_shipInstanceId);
            reqTask.EventOnStop += (Task task) =>
            {
                // Input is re-enabled before any result check, so failed requests also unlock the
                // UI.
                EnableUIInput(true);
                ShipCustomTemplateApplyReqNetTask netTask = task as ShipCustomTemplateApplyReqNetTask;
                if (netTask == null || netTask.IsNetworkError)
                {
                    return;
                }
                if (netTask.Result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(netTask.Result, true);
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                }
                else
                {
                    //应用成功
                    string strAppend = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ShipCustomTemplateInfoApplySuccess);
                    TipWindowUITask.ShowTipWindow(strAppend);

                    m_isShowBuyLackItemPanel = false;
                    m_isShowUnloadItemWarningPanel = false;
                    // The ship's loadout now equals the selected template, which UpdateView uses
                    // to mark it as applied.
                    m_temporaryShipCustomTemplateInfo = m_currSelectMenuItemShipCustomTemplateInfo;
                    EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelect);
                    EnablePipelineStateMask(PipeLineStateMaskType.IsNeedUpdateDataCache);
                    EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateMenuTree);
                    EnablePipelineStateMask(PipeLineStateMaskType.IsExpandMenuTreeToSelect);
                    EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateEquipItemInShip);
                    StartUpdatePipeLine(null, false, false, true, onEnd);

                }
            };
            reqTask.Start();
        }

        /// <summary>
        /// Adds the temporary template to the server list. On success the server's copy replaces
        /// the local one, so UpdateDataCache compares the reloaded lists against it.
        /// </summary>
        protected void SendSaveTemporaryShipCustomTemplate()
        {

            ShipCustomTemplateAddReqNetTask addReqTask = new ShipCustomTemplateAddReqNetTask(m_temporaryShipCustomTemplateInfo);
            addReqTask.EventOnStop += (Task task) =>
            {
                ShipCustomTemplateAddReqNetTask netTask = task as ShipCustomTemplateAddReqNetTask;
                if (netTask == null || netTask.IsNetworkError)
                {
                    return;
                }
                if (netTask.Result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(netTask.Result, true);
                }
                else
                {
                    //保存成功
                    m_temporaryShipCustomTemplateInfo = netTask.ShipTemplateInfo;
                    EnablePipelineStateMask(PipeLineStateMaskType.IsNeedUpdateDataCache);
                    EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateMenuTree);
                    EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelect);
                    StartUpdatePipeLine();
                }
            };
            addReqTask.Start();
        }

        /// <summary>
        /// Opens the item popup with the "OnlyDetail" mode string, or "NoButton" when the item has
        /// no detail info. Handlers already on the returned task are removed before this task's
        /// handler is added.
        /// </summary>
        protected void ShowItemSimpleInfoPanel(ItemInfo itemInfo, Vector3 pos, ItemSimpleInfoUITask.PositionType type = ItemSimpleInfoUITask.PositionType.UseInput)
        {
            if (itemInfo == null)
                return;
            FakeLBStoreItem item = new FakeLBStoreItem(itemInfo);
            string strType = "OnlyDetail";
            if (ClientStoreItemBaseHelper.IsItemHasDetailInfo(item) == false)
            {
                strType = "NoButton";
            }

            m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask( item, m_currIntent, true,  pos, strType, type, false, null, m_backgroundManager);
            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask.UnregisterAllEvent();
                m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
            }
        }
      
        /// <summary>
        /// When the popup moves on to another task, this task pauses too.
        /// </summary>
        protected void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            Pause();
        }
        /// <summary>
        /// Only forgets the popup reference and the last slot.
        /// </summary>
        protected void CloseItemSimpleInfoPanel()
        {
            m_itemSimpleInfoUITask = null;
            m_lastSelectedItemSlotType = default(ShipEquipSlotType);
            m_lastSelectedItemIndex = 0;
        }

        /// <summary>
        /// Reads the real ship from the hangar by instance id and lists every item and ammo in its
        /// high, middle and low groups, merging equal items. With no ship found, the list is empty.
        /// </summary>
        protected void UpdateShipEquipedItem()
        {
            ILBStaticPlayerShip playerShip = PlayerContext.GetLBShipHangars().GetILBStaticPlayerShipByInstanceId(m_shipInstanceId, false);
            List<FakeLBStoreItem> equipedItemList = new List<FakeLBStoreItem>();
            if (playerShip != null)
            {
                LogicBlockShipCompStaticWeaponEquipBase logicBlockWeaponEquip = playerShip.GetLBWeaponEquip();
                for (int i = 0; i < logicBlockWeaponEquip.GetHighSlotGroupCount(); i++)
                {
                    AddSlotItemToList(logicBlockWeaponEquip.GetHighSlotGroup(i), equipedItemList);
                }
                for (int i = 0; i < logicBlockWeaponEquip.GetMiddleSlotGroupCount(); i++)
                {
                    AddSlotItemToList(logicBlockWeaponEquip.GetMiddleSlotGroup(i), equipedItemList);
                }
                for (int i = 0; i < logicBlockWeaponEquip.GetLowSlotGroupCount(); i++)
                {
                    AddSlotItemToList(logicBlockWeaponEquip.GetLowSlotGroup(i), equipedItemList);
                }
            }
            m_allSlotGroupCtrl.SetEquipedItemList(equipedItemList);
        }

        /// <summary>
        /// Counts what the template needs: each weapon once per slot, its ammo by clip size, and
        /// the middle and low equipment. Example: two high slots with weapon 100 and ammo 200 of
        /// clip size 40 give weapon 100 with count 2 and ammo 200 with count 80. When the weapon
        /// config is not a ConfigDataWeaponInfo, the ammo entry gets count 0.
        /// </summary>
        protected void UpdateNeedItemForTemplete(ShipCustomTemplateInfo templeteInfo)
        {
            List<FakeLBStoreItem> itemList = new List<FakeLBStoreItem>();
            if (templeteInfo != null)
            {
                foreach (ConfHighSlotInfo highSlotInfo in templeteInfo.m_highSlot)
                {
                    if (highSlotInfo != null)
                    {
                        AddItemToList(highSlotInfo.ItemType, highSlotInfo.ItemId, itemList);
                        if (highSlotInfo.AmmoItemId > 0)
                        {
                            int ammoCount = 0;
                            ConfigDataWeaponInfo weaponConf = ClientStoreItemBaseHelper.GetItemConfigData(highSlotInfo.ItemType, highSlotInfo.ItemId) as ConfigDataWeaponInfo;
                            if (weaponConf != null)
                            {
                                ammoCount = weaponConf.AmmoClipSize;
                            }
                            AddItemToList(highSlotInfo.AmmoItemType, highSlotInfo.AmmoItemId, itemList, ammoCount);
                        }
                    }
                }
                foreach (int middleSlotInfo in templeteInfo.m_middleSlot)
                {
                    if (middleSlotInfo > 0)
                    {
                        AddItemToList(StoreItemType.StoreItemType_Equip, middleSlotInfo, itemList);
                    }
                }
                foreach (int lowSlotInfo in templeteInfo.m_lowSlot)
                {
                    if (lowSlotInfo > 0)
                    {
                        AddItemToList(StoreItemType.StoreItemType_Equip, lowSlotInfo, itemList);
                    }
                }
            }
            m_allSlotGroupCtrl.SetNeedEquipedItemList(itemList);
        }

        /// <summary>
        /// Empty groups add nothing; ammo is added with the group's current ammo count.
        /// </summary>
        protected void AddSlotItemToList(LBStaticWeaponEquipSlotGroup slotGroup, List<FakeLBStoreItem> itemList)
        {
            if (slotGroup.IsGroupEmpty() == true)
            {
                return;
            }
            AddItemToList(slotGroup.GetItemType(), slotGroup.GetItemConfId(), itemList);
            if (slotGroup.GetAmmoConfId() != 0)
            {
                AddItemToList(slotGroup.GetAmmoType(), slotGroup.GetAmmoConfId(), itemList, slotGroup.GetAmmoCount());
            }
        }

        /// <summary>
        /// Merges by item type and config id: an existing entry's count grows by addcount,
        /// otherwise a new entry with addcount is added. Example: adding Equip 30 twice with the
        /// default addcount gives one entry with count 2.
        /// </summary>
        protected void AddItemToList(StoreItemType type, int itemid, List<FakeLBStoreItem> itemList, int addcount = 1)
        {
            var cacheItem = itemList.Find((FakeLBStoreItem item) =>
            {
                return item.GetItemType() == type && ClientStoreItemBaseHelper.GetItemConfigId(item.GetItemType(), item.GetConfigInfo<object>()) == itemid;
            });
            if (cacheItem == null)
            {
                itemList.Add(new FakeLBStoreItem(type, itemid, false, false, addcount));
            }
            else
            {
                cacheItem.SetItemCount(cacheItem.GetItemCount() + addcount);
            }
        }

       
        #endregion
        #region PipeLine状态管理相关方法

        /// <summary>
        /// PipeLine状态 Mask枚举
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            /// <summary>
            /// Each value is cast to int and passed to the pipeline context's update mask;
            /// EnablePipelineStateMask sets a flag and IsPipelineStateMaskNeedUpdate reads it.
            /// </summary>
            IsRefreshAll = 0,
            IsNeedUpdateDataCache = 1,
            IsNeedLoadDynamicRes = 2,
            IsOnDeleteShipTemplate = 3,
            IsUpdateSelect = 4,
            IsUpdateMenuTree = 5,
            IsExpandMenuTreeToSelect = 6,
            IsExpandMenuTreeToTemporaryShipLevel = 7,
            IsUpdateEquipItemInShip = 8,
        }

        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }
        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        /// <summary>
        /// Reads the entry params, then clears them in the intent. IsUpdateSelectedShip is read
        /// before the template check, so it still works on a resume where the template param is
        /// gone. Returning false there also skips every read below, so a resumed task keeps its
        /// ship id, fake ship and view mode. A non-custom intent passes with no changes.
        /// </summary>
        protected bool InitPipeLineStateFromUIIntent(UIIntent intent)
        {
            UIIntentCustom intentCustom = intent as UIIntentCustom;
            // 根据intent是ShipCustomTemplateUITask 的入口参数
            if (intentCustom != null)
            {
                var tempCustomTemplateInfo = intentCustom.GetClassParam<ShipCustomTemplateInfo>(ParamKeyTemporaryShipCustomTemplateInfo);
                if (intentCustom.GetStructParam<bool>(ParamKeyIsUpdateSelectedShip))
                {
                    EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelect);
                }
                if (tempCustomTemplateInfo == null)
                {
                    Debug.LogWarning("ShipCustomTemplateUITask InitPipeLineStateFromUIIntent error: shipTemplateInfo == null should happen");
                    return false;
                }
                m_temporaryShipCustomTemplateInfo = tempCustomTemplateInfo;
                m_backgroundManager = intentCustom.GetClassParam<IUIBackgroundManager>(ParamKey_BackgroundManager);
            }

            // m_isRefreshAll：如果本次Update重新加载了一次数据，那么所有的地方都要刷新
            var isRefreshAll = intentCustom != null && intentCustom.GetStructParam<bool>(ParamKeyIsRefreshAll);
            // A full refresh starts with the temporary template selected and shown, and forgets
            // any name set before saving.
            if (isRefreshAll == true)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshAll);
                EnablePipelineStateMask(PipeLineStateMaskType.IsNeedUpdateDataCache);
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelect);
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateMenuTree);
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateEquipItemInShip);
                m_isSelectTemporary = true;
                m_isShowTemporary = true;

                m_isChangedNameBeforeSaveTemplate = false;
            }

            if (intentCustom != null)
            {
                m_isShowAllTemplateInfoGroup = intentCustom.GetStructParam<bool>(ParamKeyIsShowAllTemplateInfoGroups);
                m_shipInstanceId = intentCustom.GetStructParam<ulong>(ParamKeyShipInstanceId);
                m_fakeStaticShip = intentCustom.GetClassParam<LBFakeStaticPlayerShipClient>(ParamKeyFakeShip);

                // With the params cleared, a later return to this intent, for example from the
                // auction, does not reset the selection or reload everything.
                intentCustom.SetParam(ParamKeyTemporaryShipCustomTemplateInfo, null);
                intentCustom.SetParam(ParamKeyIsShowAllTemplateInfoGroups, false);
                intentCustom.SetParam(ParamKeyIsRefreshAll, false);
                intentCustom.SetParam(ParamKeyIsUpdateSelectedShip, false);
                intentCustom.SetParam(ParamKeyShipInstanceId, 0ul);
                intentCustom.SetParam(ParamKeyFakeShip, null);
            }
            
            return true;
        }

        #endregion

        #region PipeLine相关方法

        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }
        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }
        #endregion
        /// <summary>
        /// Null when the game's player context is not a ProjectXPlayerContext.
        /// </summary>
        protected ProjectXPlayerContext PlayerContext
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        #region 对外接口

        /// <summary>
        /// Ship config id of the temporary template, not a ship instance id.
        /// </summary>
        public int GetCurrShipId()
        {
            return m_temporaryShipCustomTemplateInfo.m_shipConfId;
        }

        public Camera GetLayerCamrea()
        {
            return MainLayer.LayerCamera;
        }

        /// <summary>
        /// Confirm button of the open modal, checking the unload warning before the buy panel; null
        /// when neither is open.
        /// </summary>
        public RectTransform GetBackTransform()
        {
            if (m_isShowUnloadItemWarningPanel == true)
            {
                return m_mainCtrl.m_unloadItemWarningConfirmButton.transform as RectTransform;
            }
            if (m_isShowBuyLackItemPanel == true)
            {
                return m_buyLackItemPanelCtrl.m_buyLackItemConfirmButton.transform as RectTransform;
            }
            return null;
        }

        /// <summary>
        /// Same path as the apply button, without its input check, reporting through onEnd.
        /// </summary>
        public void ClickConfirmButton(Action<bool> onEnd)
        {
            OnApplyButtonClickImp(onEnd);
        }

        /// <summary>
        /// Same path as the back button, reporting through onEnd.
        /// </summary>
        public void ClickCloseButton(Action<bool> onEnd)
        {
            OnBackButtonClickImp(onEnd);
        }
        #endregion
    }
}
