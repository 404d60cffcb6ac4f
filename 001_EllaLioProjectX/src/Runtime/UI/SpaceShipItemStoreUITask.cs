/*
 * Runs the ship item store screen for a ship the player is flying in space, alongside the mother
 * ship's store. UpdateShipInfoDataCache reads the ship from the intent. GetShipCompItemStoreClient
 * then resolves that ship's item-store logic block, and the Init methods wire each UI controller's
 * buttons and events to handlers. Closing plays the main window's process, pauses this task and
 * returns to the previous task's intent. Discarding an item runs a count check, a confirmation
 * box, an optional local CheckRemoveItem and then an InSpaceShipSingleItemRemoveReqNetTask. That
 * task's stop handler refreshes one item or rebuilds the whole list, depending on whether the
 * source item was deleted.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.ClientSolarSystemNs;
    using EllaLio.ProjectX.Common.Client;
    using EllaLio.ProjectX.PlayerContext;
    using System;
    using Debug = UnityEngine.Debug;

    public class SpaceShipItemStoreUITask : ShipHangarItemStoreUITask
    {
        /// <summary>
        /// Set only by UpdateShipInfoDataCache; while null, GetShipCompItemStoreClient returns null
        /// and the discard flow skips its local check.
        /// </summary>
        protected ClientSpaceShip m_currSpaceShip;
        /// <summary>
        /// Intent key under which the ship is passed in; UpdateShipInfoDataCache reads the same
        /// string as a literal.
        /// </summary>
        public const string ParamKey_ClientSpaceShip = "ClientSpaceShip";

        public SpaceShipItemStoreUITask(string name) : base(name)
        {
            this.m_isOpenInSpace = true;
        }

        /// <summary>
        /// Only the close button is wired here, and only when the main controller exists.
        /// </summary>
        protected override void InitMainUICtrl()
        {
            if (this.m_mainCtrl != null)
            {
                this.m_mainCtrl.SetButtonClickListener("CloseButton", new Action<UIControllerBase>(this.OnCloseButtonClickBacktoSpace));
            }
        }

        /// <summary>
        /// Subscribes to the mother ship store's tab changes and sets its title from the string
        /// table; a null controller is skipped.
        /// </summary>
        protected override void InitMotherShipItemStoreUICtrl()
        {
            if (this.m_motherShipItemStoreUICtrl != null)
            {
                this.m_motherShipItemStoreUICtrl.EventOnActiveTabChanged += new Action<ItemStoreListUIController.ItemStoreTabType>(this.OnMotherShipItemListUITabChanged);
                this.m_motherShipItemStoreUICtrl.SetItemStoreName(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_MotherShipItemStoreName, new object[0]));
            }
        }

        /// <summary>
        /// For the ship's own store, only item clicks are subscribed and the title is set from the
        /// string table.
        /// </summary>
        protected override void InitSpaceShipItemStoreUICtrl()
        {
            if (this.m_hangarShipItemStoreUICtrl != null)
            {
                this.m_hangarShipItemStoreUICtrl.EventOnItemClicked += new Action<int>(this.OnHangarShipItemListClick);
                this.m_hangarShipItemStoreUICtrl.SetItemStoreName(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_HangarShipItemStoreName, new object[0]));
            }
        }

        /// <summary>
        /// Add and Remove get click, long-press-start and long-pressing listeners, while Share,
        /// Discard and Detail get click listeners only.
        /// </summary>
        protected override void InitSelectItemInfoUICtrl()
        {
            if (this.m_itemSimpleInfoUICtrl != null)
            {
                this.m_itemSimpleInfoUICtrl.SetButtonClickListener("AddButton", new Action<UIControllerBase>(this.OnItemInfoAddButtonClick));
                this.m_itemSimpleInfoUICtrl.SetButtonClickListener("RemoveButton", new Action<UIControllerBase>(this.OnItemInfoRemoveButtonClick));
                this.m_itemSimpleInfoUICtrl.SetButtonClickListener("ShareButton", new Action<UIControllerBase>(this.OnShareButtonClick));
                this.m_itemSimpleInfoUICtrl.SetButtonClickListener("DiscardButton", new Action<UIControllerBase>(this.OnItemDestoryButtonClick));
                this.m_itemSimpleInfoUICtrl.SetButtonClickListener("DetailButton", new Action<UIControllerBase>(this.OnSelectItemDetailButtonClick));
                this.m_itemSimpleInfoUICtrl.SetButtonLongPressStartListener("AddButton", new Action<UIControllerBase>(this.OnItemInfoAddButtonLongPressStart));
                this.m_itemSimpleInfoUICtrl.SetButtonLongPressingListener("AddButton", new Action<UIControllerBase>(this.OnItemInfoAddButtonLongPressing));
                this.m_itemSimpleInfoUICtrl.SetButtonLongPressStartListener("RemoveButton", new Action<UIControllerBase>(this.OnItemInfoRemoveButtonLongPressStart));
                this.m_itemSimpleInfoUICtrl.SetButtonLongPressingListener("RemoveButton", new Action<UIControllerBase>(this.OnItemInfoRemoveButtonLongPressing));
            }
        }

        /// <summary>
        /// Returns null when no ship is cached, or when the ship's store block is not a
        /// LogicBlockShipCompItemStoreClient, because the as cast yields null in that case.
        /// </summary>
        protected override LogicBlockShipCompItemStoreClient GetShipCompItemStoreClient()
        {
            if (this.m_currSpaceShip != null)
            {
                return (this.m_currSpaceShip.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient);
            }
            return null;
        }

        /// <summary>
        /// The current intent must be a UIIntentCustom; otherwise currIntent is null and the next
        /// line throws.
        /// </summary>
        protected override void UpdateShipInfoDataCache()
        {
            UIIntentCustom currIntent = this.m_currIntent as UIIntentCustom;
            this.m_currSpaceShip = currIntent.GetClassParam<ClientSpaceShip>("ClientSpaceShip");
        }

        /// <summary>
        /// Ignored while UI input is disabled; the return happens only after the main window's
        /// process finishes, and it needs the current intent to be a UIIntentReturnable.
        /// </summary>
        protected void OnCloseButtonClickBacktoSpace(UIControllerBase ctrl)
        {
            if (this.IsUIInputEnable)
            {
                if (this.m_mainCtrl != null)
                {
                    base.PlayUIProcess(this.m_mainCtrl.CreateMainWindowProcess(false, false, true, UIProcess.ProcessExecMode.Parallel), true, delegate (UIProcess p, bool r) {
                        this.Pause();
                        UIManager.Instance.ReturnUITask(((UIIntentReturnable) this.m_currIntent).PrevTaskIntent, null);
                    }, false);
                }
            }
        }

        /// <summary>
        /// Discard flow, which does nothing while input is disabled or nothing is selected. Its
        /// order is count check, then confirmation, then local check, then the server request.
        /// </summary>
        protected void OnItemDestoryButtonClick(UIControllerBase ctrl)
        {
            if (this.IsUIInputEnable)
            {
                LBShipStoreItemClient currSelectItem = this.GetCurrSelectItem() as LBShipStoreItemClient;
                if (currSelectItem != null)
                {
                    ItemSimpleInfoUIController controller = ctrl as ItemSimpleInfoUIController;
                    // Stays empty when the item has no name key, so the confirmation text then
                    // shows no item name.
                    string tipMessageString = string.Empty;
                    string itemNameStringKey = ClientStoreItemBaseHelper.GetItemNameStringKey(currSelectItem);
                    if (!string.IsNullOrEmpty(itemNameStringKey))
                    {
                        tipMessageString = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(itemNameStringKey);
                    }
                    int currentSelectedItemCount = controller.CurrentSelectedItemCount;
                    // A count of zero or less shows a prompt to enter a number instead of asking
                    // for confirmation.
                    if (currentSelectedItemCount <= 0)
                    {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_PleaseInputDropNumber, new object[0]);
                    }
                    else
                    {
                        // The string-table text is formatted with the item name and the selected
                        // count as its two arguments.
                        string content = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ConfirmDropItem, new object[0]), tipMessageString, currentSelectedItemCount);
                        MsgBoxUITask.ShowMsgBox(content, delegate {
                            LogicBlockShipCompItemStoreClient shipCompItemStoreClient = this.GetShipCompItemStoreClient();
                            // Without a store client the local check is skipped and the request is
                            // still sent.
                            if (shipCompItemStoreClient != null)
                            {
                                // The count is read again here, when the box is confirmed, rather
                                // than reusing the value from earlier; a count changed while the
                                // box was open is the one checked and sent.
                                int errCode = shipCompItemStoreClient.CheckRemoveItem(currSelectItem, controller.CurrentSelectedItemCount);
                                if (errCode != 0)
                                {
                                    TipWindowUITask.ShowTipWindowWithErrorCode(errCode, true);
                                    return;
                                }
                            }
                            InSpaceShipSingleItemRemoveReqNetTask netTask = new InSpaceShipSingleItemRemoveReqNetTask(currSelectItem.GetItemType(), currSelectItem.GetConfigId(), controller.CurrentSelectedItemCount, currSelectItem.IsBind(), currSelectItem.IsFreezing());
                            netTask.EventOnStop += task => {
                                InSpaceShipSingleItemRemoveReqNetTask task2 = task as InSpaceShipSingleItemRemoveReqNetTask;
                                // On a network error the handler does nothing, so no refresh and
                                // no tip appear.
                                if (!task2.IsNetworkError)
                                {
                                    if (task2.Result == 0)
                                    {
                                        // The item survived with a smaller count, so only that
                                        // entry is refreshed and no new intent is passed.
                                        if (!task2.IsDeleteSrcItem)
                                        {
                                            this.EnablePipelineStateMask(PipeLineStateMaskType.IsHangarShipRefreshSingleItem);
                                            this.StartUpdatePipeLine(null, false, false, true, null);
                                        }
                                        else
                                        {
                                            // The item is gone, so the selection is cleared. The
                                            // list's first visible index is kept as the new start
                                            // index, and the whole list and the info panel are
                                            // rebuilt from the current intent.
                                            this.m_currIntent.TargetMode = ShipHangarItemStoreUITask.ModeNoSelected;
                                            this.m_hangarShipItemStoreUIData.m_selectedItemIndex = -1;
                                            this.CurrPipeLineCtx.m_hangarShipItemListStartIndex = this.m_hangarShipItemStoreUICtrl.GetFirstVisibleItemIndex();
                                            this.EnablePipelineStateMask(PipeLineStateMaskType.IsHangarShipRefreshAllItem);
                                            this.EnablePipelineStateMask(PipeLineStateMaskType.IsHangarShipResetStartIndex);
                                            this.EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo);
                                            this.StartUpdatePipeLine(this.m_currIntent, false, false, true, null);
                                        }
                                    }
                                    else
                                    {
                                        // A non-zero server result is shown to the player as an
                                        // error tip and also logged.
                                        TipWindowUITask.ShowTipWindowWithErrorCode(task2.Result, true);
                                        Debug.LogError("InSpaceShipSingleItemRemoveReqNetTask failed result =" + task2.Result);
                                    }
                                }
                            };
                            // The stop handler is subscribed before Start, so an acknowledgement
                            // cannot arrive before it is attached.
                            netTask.Start(null, null);
                        }, null);
                    }
                }
            }
        }
    }
}
