/*
 * Shows a paged, filterable log of guild wallet currency entries, fetched from the server, and
 * keeps two UI controllers in step with it. PrepareForStartOrResume selects every filter and calls
 * GetLogListData, which builds a log-type bit mask from config data, sends a net request and
 * stores the reply's page index, page count and entries. Tab buttons, page buttons and filter
 * toggles change state and request again; on success they set pipeline state bits and start the
 * update pipeline, while tab and page changes are rolled back on failure. UpdateDataCache copies
 * the fetched entries into the display list, and UpdateView refreshes each UI section whose bit is
 * set. The 3D layer blur is on while the task is started or resumed and off when it pauses or
 * stops.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine.EventSystems;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildWalletLogUITask : GuildUITaskBase
    {
        /// <summary>
        /// Both filter-reset loops add bits 0 through 25 to m_flagMask, so every filter type in
        /// that range starts out selected.
        /// </summary>
        private const int GuildCurrencyLogFilterTypeCount = 26;

        /// <summary>
        /// Each value is cast to int and used as a bit in the pipeline context's update mask;
        /// UpdateView checks these bits to decide which UI sections to refresh.
        /// </summary>
        private enum PipeLineStateMaskType
        {
            UpdateShowDealGroup = 0,
            UpdateLogTabType,
            UpdateLogList,
            ResetAllToggle,
        }


        /// <summary>
        /// Selects which currency the log shows. FilterTypeIsNeed maps each tab to its own range of
        /// GuildCurrencyLogFilterType values.
        /// </summary>
        public enum LogTabType
        {
            TradeMoney = 0,
            TacticalPoint,
            InformationPoint,
        }

        /// <summary>
        /// The base class receives the class name as the task name, and StartGuildStoreUITask
        /// starts the task under that same string.
        /// </summary>
        public GuildWalletLogUITask(string name) : base(nameof(GuildWalletLogUITask))
        {
        }

        /// <summary>
        /// Start waits for the server: onPrepareEnd is only invoked from the net task's stop
        /// handler. The tab and page index are kept from earlier state; only ClearData resets them.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd = null)
        {
            for (int i = 0; i < GuildCurrencyLogFilterTypeCount; ++i)
            {
                m_flagMask.AddMask(i);
            }

            GetLogListData(onPrepareEnd);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnStart(intent,onPipelineEnd);
            
        }


        protected override void OnStop()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();
           
        }

        protected override void OnPause()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnPause();
        }


        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The main layer may have left the layer stack while paused, so it is pushed again
            // before the blur and the base resume run.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }               
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // The cache is rebuilt on the first run, on resume, or when a tab or list refresh is
            // requested. A request for only ResetAllToggle or UpdateShowDealGroup leaves the
            // display list untouched.
            return m_currPipeLineCtx.m_isInitPipeLine ||
                   m_currPipeLineCtx.m_isTaskResume ||
                   IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateLogTabType)||
                   IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateLogList);
        }

        protected override void UpdateDataCache()
        {
            // This runs under the same condition in which UpdateView sets ResetAllToggle, so the
            // filter mask is refilled in the same pipeline run that resets the toggles.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                for (int i = 0; i < GuildCurrencyLogFilterTypeCount; ++i)
                {
                    m_flagMask.AddMask(i);
                }
            }

            // OnCurrencyLogItemFill reads only from m_currencyLogInfoShowList. A reply that
            // replaces m_currencyLogInfoList therefore does not change the screen until the next
            // pipeline run copies it here.
            m_currencyLogInfoShowList.Clear();
            foreach (var item in m_currencyLogInfoList)
            {
                m_currencyLogInfoShowList.Add(item);
            }
        }
        /// <summary>
        /// No dynamic resources are needed, which is why CollectAllDynamicResForLoad can return
        /// null.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return false;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            return null;
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // The events below are subscribed only after this call, because it is what assigns the
            // controller fields.
            AutomationInitUIControllers();
            if (m_guildWalletDealGroupUIController != null)
            {
                m_guildWalletDealGroupUIController.EventOnToggleValueChanged += OnToggleValueChanged;
                m_guildWalletDealGroupUIController.EventOnCurrencyLogItemFill += OnCurrencyLogItemFill;
            }
        }

        private void AutomationInitUIControllers()
        {
            // Controllers are taken by position, following the order of m_uiCtrlDescArray: index 0
            // is the log controller and index 1 is the deal group. With fewer than two entries,
            // both fields stay null and no listeners are attached.
            if (m_uiCtrlArray.Length >= 2)
            {
                m_guildWalletLogUIController = m_uiCtrlArray[0] as GuildWalletLogUIController;
                m_guildWalletDealGroupUIController = m_uiCtrlArray[1] as GuildWalletDealGroupUIController;
            }

            if (m_guildWalletLogUIController != null)
            {
                m_guildWalletLogUIController.SetButtonClickListener("TacticalPointButton", OnTacticalPointButtonClick);
                m_guildWalletLogUIController.SetButtonClickListener("InformationPointButton", OnInformationPointButtonClick);
                m_guildWalletLogUIController.SetButtonClickListener("TradeMoneyButton", OnTradeMoneyButtonClick);
                m_guildWalletLogUIController.SetButtonClickListener("BackButton", OnBackButtonClick);
            }

            if (m_guildWalletDealGroupUIController != null)
            {
                m_guildWalletDealGroupUIController.SetButtonClickListener("CheckboxGroupColliderButton", OnCheckboxGroupColliderButtonClick);
                m_guildWalletDealGroupUIController.SetButtonClickListener("FrameImageButton", OnFrameImageButtonClick);
                m_guildWalletDealGroupUIController.SetButtonClickListener("PreviousPageButton", OnPreviousPageButtonClick);
                m_guildWalletDealGroupUIController.SetButtonClickListener("NextPageButton", OnNextPageButtonClick);
            }
        }

        protected override void UpdateView()
        {
            // The first run and every resume force all four sections to refresh. They also play
            // the log controller's main UI process with true as its first argument; the back
            // button plays the same process with false.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.UpdateShowDealGroup);
                EnablePipelineStateMask(PipeLineStateMaskType.UpdateLogTabType);
                EnablePipelineStateMask(PipeLineStateMaskType.UpdateLogList);
                EnablePipelineStateMask(PipeLineStateMaskType.ResetAllToggle);

                var mainProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
                mainProcess.AddChild(m_guildWalletLogUIController.GetMainUIProcess(true,false,false));
                PlayUIProcess(mainProcess, true, null);
            }

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ResetAllToggle))
            {
                m_guildWalletDealGroupUIController.ResetAllToggle();
            }

            // A tab change also needs a new list. UpdateLogList is enabled here, so this block
            // must stay above the UpdateLogList check that follows.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateLogTabType))
            {
                EnablePipelineStateMask(PipeLineStateMaskType.UpdateLogList);
                m_guildWalletLogUIController.SetLogTypeActive(m_logTabType);
            }

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateLogList))
            {             
                m_guildWalletDealGroupUIController.SetDealGroupLogTypeActive(m_logTabType);
                m_guildWalletDealGroupUIController.SetPageNumberText(m_startIndex, m_totalPages);
                // Only the entry count is handed over. Each row is filled later through
                // EventOnCurrencyLogItemFill, which ends up in OnCurrencyLogItemFill by item
                // index.
                m_guildWalletDealGroupUIController.SetCurrencyLogInfoList(m_currencyLogInfoShowList.Count);
              
            }

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateShowDealGroup))
            {
                m_guildWalletDealGroupUIController.SetDealGroupActive(m_showDealGroup);
            }

            // The money display is refreshed on every pipeline run, whatever mask bits are set.
            m_guildWalletLogUIController.UpdateMoney(PlayerCtx.GetLBCharacter().GetBindMoney(), PlayerCtx.GetLBCharacter().GetTradeMoney());
        }

        private void UpateViewWalletData()
        {
        }

        protected override void PostUpdateView()
        {
        }

        private void GetLogListData(Action<bool> onPrepareEnd)
        {
            // Each config log type whose filter type is in the current tab's range and selected in
            // m_flagMask sets the bit numbered by its GuildCurrencyLogType. For example, type 5
            // gives 1 << 5 = 0x20. C# uses only the low six bits of a shift count on a ulong, so
            // types must be below 64 to get distinct bits.
            ulong logBitMask = 0;
            foreach (var kv in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataGuildCurrencyLogTypeInfo())
            {
                var logInfo = kv.Value;
                if (FilterTypeIsNeed(logInfo.GuildCurrencyLogFilterType) && m_flagMask.IsHave((int)logInfo.GuildCurrencyLogFilterType))
                {
                    logBitMask |= ((ulong)1) << ((int)logInfo.GuildCurrencyLogType);
                }
            }
            // Pages are 1-based, so an index of 0 is sent as page 1.
            if (m_startIndex == 0)
            {
                m_startIndex = 1;
            }
            GuildCurrencyLogInfoReqNetTask netTask = new GuildCurrencyLogInfoReqNetTask(m_startIndex, logBitMask);
            // A network error reports false without a tip. A non-OK result code shows an error
            // tip, then reports false. In both cases the page index, page count and entry list
            // keep their previous values.
            netTask.EventOnStop += (Task task) =>
            {

                var notifyTask = (GuildCurrencyLogInfoReqNetTask)task;
                if (notifyTask.IsNetworkError)
                {
                     onPrepareEnd?.Invoke(false);
                    return;
                }

                if (netTask.Result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(netTask.Result);
                    onPrepareEnd?.Invoke(false);
                    return;
                }
                // The page index the server returns replaces the one requested, so later paging
                // starts from the server's value.
                m_startIndex = netTask.StartIndex;
                m_totalPages = netTask.TotalPages;

                m_currencyLogInfoList.Clear();
                m_currencyLogInfoList.AddRange(netTask.CurrencyLogInfo);

                onPrepareEnd?.Invoke(true);
            };


            netTask.Start();
        }

        /// <summary>
        /// These are range checks on the declaration order of GuildCurrencyLogFilterType. The first
        /// two ranges include both ends; the InformationPoint range stops just before
        /// GuildSymbolGet. Reordering that enum would change which filters each tab sends.
        /// </summary>
        private bool FilterTypeIsNeed(GuildCurrencyLogFilterType guildCurrencyLogFilterType)
        {
            return (m_logTabType == LogTabType.TradeMoney &&
                    guildCurrencyLogFilterType >= GuildCurrencyLogFilterType.TradeMoneyAdd &&
                    guildCurrencyLogFilterType <= GuildCurrencyLogFilterType.GuildDonationBindMoney) ||
                   (m_logTabType == LogTabType.TacticalPoint &&
                    guildCurrencyLogFilterType >= GuildCurrencyLogFilterType.ActivityTacticalPointAdd &&
                    guildCurrencyLogFilterType <= GuildCurrencyLogFilterType.ActivitDonationTacticalPoint) ||
                   (m_logTabType == LogTabType.InformationPoint &&
                    guildCurrencyLogFilterType >= GuildCurrencyLogFilterType.ActivityCoinAdd &&
                    guildCurrencyLogFilterType < GuildCurrencyLogFilterType.GuildSymbolGet);
        }


        private void OnToggleValueChanged(UIControllerBase ctrlBase, GuildCurrencyLogFilterType logTypeype, bool isSelected)
        {
            // Changes that arrive while a pipeline is running are dropped, without touching
            // m_flagMask and without sending a request.
            if (m_currPipeLineCtx.m_isRuning)
            {
                return;
            }

            var logIndex = (int) logTypeype;
            var ishave = m_flagMask.IsHave(logIndex);
            // If the toggle already matches the mask, nothing is done, so no duplicate request
            // goes out.
            if (ishave == isSelected)
            {
                return;
            }
            if (isSelected)
            {
                m_flagMask.AddMask(logIndex);
            }
            else
            {
                m_flagMask.RemoveMask(logIndex);
            }

            // The request uses the current tab and page with the new filter set. On success only
            // the list section is refreshed.
            GetLogListData((success) =>
            {
                if (!success)
                {
                    return;
                }

                EnablePipelineStateMask(PipeLineStateMaskType.UpdateLogList);
                StartUpdatePipeLine();
            });
        }

        private void OnFrameImageButtonClick(UIControllerBase controllerBase)
        {
            // The frame button flips the deal group's visibility, while the checkbox-group
            // collider button only hides it.
            m_showDealGroup = !m_showDealGroup;
            EnablePipelineStateMask(PipeLineStateMaskType.UpdateShowDealGroup);
            StartUpdatePipeLine();
        }

        private void OnPreviousPageButtonClick(UIControllerBase controllerBase)
        {
            // Valid pages run from 1 to m_totalPages, so on page 1 this does nothing.
            if (m_startIndex <= 1)
            {
                return;
            }

            // The index changes before the request because GetLogListData reads m_startIndex. For
            // example, on page 3 page 2 is requested, and if that fails ++ puts it back to 3.
            --m_startIndex;
            GetLogListData((success) =>
            {
                if (!success)
                {
                    ++m_startIndex;
                    return;
                }

                EnablePipelineStateMask(PipeLineStateMaskType.UpdateLogList);
                StartUpdatePipeLine();
            });
        }

        private void OnNextPageButtonClick(UIControllerBase controllerBase)
        {
            // Until a reply has arrived, m_totalPages is 0, so page 1 >= 0 and this returns.
            if (m_startIndex >= m_totalPages)
            {
                return;
            }

            ++m_startIndex;
            GetLogListData((success) =>
            {
                if (!success)
                {
                    --m_startIndex;
                    return;
                }

                EnablePipelineStateMask(PipeLineStateMaskType.UpdateLogList);
                StartUpdatePipeLine();
            });
        }

        private void OnTacticalPointButtonClick(UIControllerBase controllerBase)
        {
            // Re-clicking the active tab is ignored.
            if (m_logTabType == LogTabType.TacticalPoint)
            {
                return;
            }

            var prevTabType = m_logTabType;
            // The tab is set before the request because FilterTypeIsNeed reads m_logTabType to
            // build the bit mask. If the request fails, the previous tab is restored. The current
            // page index is kept across the switch.
            m_logTabType = LogTabType.TacticalPoint;
            GetLogListData((success) =>
            {
                if (!success)
                {
                    m_logTabType = prevTabType;
                    return;
                }

                // Both bits are set so that the tab visuals and the list refresh together.
                EnablePipelineStateMask(PipeLineStateMaskType.UpdateLogTabType);
                EnablePipelineStateMask(PipeLineStateMaskType.UpdateLogList);
                StartUpdatePipeLine();
            });
        }

        private void OnInformationPointButtonClick(UIControllerBase controllerBase)
        {
            if (m_logTabType == LogTabType.InformationPoint)
            {
                return;
            }

            var prevTabType = m_logTabType;
            // Same flow as the tactical point tab: set the tab first, request, and restore the
            // previous tab on failure.
            m_logTabType = LogTabType.InformationPoint;
            GetLogListData((success) =>
            {
                if (!success)
                {
                    m_logTabType = prevTabType;
                    return;
                }

                EnablePipelineStateMask(PipeLineStateMaskType.UpdateLogTabType);
                EnablePipelineStateMask(PipeLineStateMaskType.UpdateLogList);
                StartUpdatePipeLine();
            });
        }

        private void OnTradeMoneyButtonClick(UIControllerBase controllerBase)
        {
            if (m_logTabType == LogTabType.TradeMoney)
            {
                return;
            }

            var prevTabType = m_logTabType;
            // Same flow for the trade money tab, which is also the tab ClearData returns to.
            m_logTabType = LogTabType.TradeMoney;
            GetLogListData((success) =>
            {
                if (!success)
                {
                    m_logTabType = prevTabType;
                    return;
                }

                EnablePipelineStateMask(PipeLineStateMaskType.UpdateLogTabType);
                EnablePipelineStateMask(PipeLineStateMaskType.UpdateLogList);
                StartUpdatePipeLine();
            });
        }

        private void OnBackButtonClick(UIControllerBase controllerBase)
        {
            // The exit animation plays first. Only in its completion callback is the task paused,
            // its state cleared, and the previous task returned to.
            var mainUIProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
            mainUIProcess.AddChild(m_guildWalletLogUIController.GetMainUIProcess(false, false, false)); 
            PlayUIProcess(mainUIProcess, true, (p, r) =>
            {
                Pause();
                ClearData();
                // The cast needs the intent to be a UIIntentReturnable, which is what
                // StartGuildStoreUITask creates.
                UIManager.Instance.ReturnUITask(((UIIntentReturnable)m_currIntent).PrevTaskIntent);

            }, false);
        }

        private void OnCheckboxGroupColliderButtonClick(UIControllerBase controllerBase)
        {
            m_showDealGroup = false;
            EnablePipelineStateMask(PipeLineStateMaskType.UpdateShowDealGroup);
            StartUpdatePipeLine();
        }

        public static void StartGuildStoreUITask(UIIntent prevTaskIntent, Action<bool> onPrepareEnd)
        {
            // The returnable intent wraps prevTaskIntent, so the back button can return to it.
            var taskIntent = new UIIntentReturnable(prevTaskIntent, "GuildWalletLogUITask");
            UIManager.Instance.StartUITaskWithPrepare(taskIntent, onPrepareEnd);
        }

        private bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            // The bit is tested on the current pipeline context, so requests apply only to the
            // pipeline run that is about to start or is in progress.
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        private void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }
        
        private void OnCurrencyLogItemFill(UIControllerBase logItemCtrl)
        {
            var itemCtrl = logItemCtrl as GuildCurrencyLogInfoItemUIController;

            if (null == itemCtrl || m_currencyLogInfoList == null)
            {
                return;
            }
            
            // The index supplied by the item controller indexes the display list. It is expected
            // to be below the count passed to SetCurrencyLogInfoList.
            var index = itemCtrl.GetItemIndex();
            itemCtrl.UpdateLogItem(m_currencyLogInfoShowList[index]);
        }

        /// <summary>
        /// This resets the next start to the trade money tab on page 1. m_flagMask is emptied here,
        /// but PrepareForStartOrResume fills it again. m_totalPages and the display list are not
        /// touched.
        /// </summary>
        private void ClearData()
        {
            m_showDealGroup = false;
            m_logTabType = LogTabType.TradeMoney;
            m_startIndex = 1;
            m_currencyLogInfoList.Clear();
            m_flagMask.Clear();
        }
        /// <summary>
        /// Set by the frame and collider buttons and applied through UpdateShowDealGroup.
        /// </summary>
        private bool m_showDealGroup = false;
        private LogTabType m_logTabType = LogTabType.TradeMoney;
        /// <summary>
        /// The current 1-based page. It is sent with every request and overwritten by the server's
        /// reply.
        /// </summary>
        private int m_startIndex = 1;
        /// <summary>
        /// The page count from the last successful reply; it stays 0 until the first success.
        /// </summary>
        private int m_totalPages = 0;
        //m_currencyLogInfoList和m_currencyLogInfoShowList是两份独立数据，请求数据获取和屏幕显示得分开，否则难以追踪原始数据
        private readonly List<GuildCurrencyLogInfo> m_currencyLogInfoShowList = new List<GuildCurrencyLogInfo>();
        private readonly List<GuildCurrencyLogInfo> m_currencyLogInfoList = new List<GuildCurrencyLogInfo>();
        /// <summary>
        /// Holds the selected filter types, keyed by the int value of GuildCurrencyLogFilterType.
        /// GetLogListData reads it, and the toggles add or remove entries.
        /// </summary>
        private readonly FlagMask m_flagMask = new FlagMask();
        GuildWalletLogUIController m_guildWalletLogUIController;
        GuildWalletDealGroupUIController m_guildWalletDealGroupUIController;
        /// <summary>
        /// Used in UpdateView to read the character's bind money and trade money.
        /// </summary>
        private static ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        /// <summary>
        /// A single UI layer, which both controller descriptors below also name.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray =
        {
            new LayerDesc()
            {
                m_layerName = "GuildWalletLogLayer",
                m_resPath = $"AssetBundles/Prefabs/UI/GuildWallet/GuildWalletLogLayer.prefab",
                m_isUILayer = true,
            },
        };

        protected override LayerDesc[] LayerDescArray => m_layerDescArray;

        /// <summary>
        /// The order of this array fixes the indices AutomationInitUIControllers reads: log
        /// controller first, deal group second.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray =
        {
            new UIControllerDesc()
            {
                m_ctrlName = "GuildWalletLogUIController",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildWalletLogUIController"),
                m_layerDesc = new LayerDesc()
                {
                    m_layerName = "GuildWalletLogLayer",
                    m_resPath = $"AssetBundles/Prefabs/UI/GuildWallet/GuildWalletLogLayer.prefab",
                },
            },
            new UIControllerDesc()
            {
                m_ctrlName = "GuildWalletDealGroupUIController",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildWalletDealGroupUIController"),
                m_layerDesc = new LayerDesc()
                {
                    m_layerName = "GuildWalletLogLayer",
                    m_resPath = $"AssetBundles/Prefabs/UI/GuildWallet/GuildWalletLogLayer.prefab",
                },
            },
        };

        protected override UIControllerDesc[] UICtrlDescArray => m_uiCtrlDescArray;
    }
}
