/*
 * Runs the battle pass purchase screen, blurs the 3D layer behind it whenever the player's
 * character is not in space, and offers two paid upgrades: a standard one and a package one.
 * InitAllUIControllers picks up the controller and wires its three buttons, and UpdateView hands
 * drawing to that controller. Each confirm button compares the real-money balance with a
 * configured price and shows a message box. Accepting it either sends a
 * BattlePassRmbUpgradeReqTask or routes the player to add currency. A successful upgrade pauses
 * this task, opens BattlePassEntranceTask in its place and stores a per-user player-prefs flag.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using Debug = UnityEngine.Debug;


namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 战令付费界面
    /// </summary>
    public class BattlePassPurchaseTask : UITaskBase
    {
        /// <summary>
        /// Assigned in InitAllUIControllers from the first built controller; UpdateView and
        /// RegisterUIEvent both dereference it, so they depend on that assignment having run.
        /// </summary>
        private BattlePassPurchaseUIController m_MainCtrl;
        public const string TaskName = "BattlePassPurchaseTask";

        /// <summary>
        /// The single UI layer; its m_layerName is the name the controller descriptor below
        /// attaches to.
        /// </summary>
        private LayerDesc[] m_layerDescArray = new LayerDesc[] {
             new LayerDesc(){m_layerName = "BattlePassPurchaseUILayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InStation_ABS/BattlePass/BattlePassPurchaseUIPrefab.prefab"   ,m_isUILayer=true }
        };

        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc()
            {
                // Must equal the m_layerName declared in m_layerDescArray for the controller to be
                // tied to that prefab layer.
                m_attachLayerName = "BattlePassPurchaseUILayer",
                m_attachPath = "BattlePassPurchaseUIPrefab",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BattlePassPurchaseUIController"),
                m_ctrlName = "BattlePassPurchaseUIController"
            }
        };

        public BattlePassPurchaseTask(string name) : base(name)
        {
        }

        /// <summary>
        /// The pipeline context is cached before base.OnStart runs the start pipeline, and the blur
        /// is enabled only outside space.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_currPipeLineCtx = GetPipeLineCtx();

            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
            }

            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // After a pause the main layer may have left the scene stack, so it is pushed back
            // only when it is not already InStack, which avoids pushing it twice.
            if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.MainLayer);
            }
            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnPause()
        {
            // Turns off the blur that OnStart and OnResume turn on, under the same in-space check.
            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(false);
            }
            base.OnPause();

        }

        protected override void OnStop()
        {
            // Same blur teardown as OnPause, applied when the task stops for good.
            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(false);
            }
            base.OnStop();
        }

        protected override void ClearContextOnPause()
        {
            base.ClearContextOnPause();
        }
        protected override bool IsNeedLoadDynamicRes()
        {
            return base.IsNeedLoadDynamicRes();
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return base.IsNeedUpdateDataCache();
        }
        protected override void UpdateDataCache()
        {
            base.UpdateDataCache();
        }

        /// <summary>
        /// Drawing is delegated entirely to the controller; prices and button states are computed
        /// there.
        /// </summary>
        protected override void UpdateView()
        {
            m_MainCtrl.UpdateView();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            // Only one controller descriptor exists, so only index 0 is used; if nothing was
            // built, m_MainCtrl keeps its previous value.
            if (m_uiCtrlArray.Length > 0)
            {
                m_MainCtrl = m_uiCtrlArray[0] as BattlePassPurchaseUIController;
            }

            // Runs after m_MainCtrl is assigned, so the listeners attach to the controller just
            // bound.
            RegisterUIEvent();
        }

       
        private void RegisterUIEvent()
        {
            // The string keys match the ButtonEx field names declared on
            // BattlePassPurchaseUIController.
            m_MainCtrl.SetButtonClickListener("ConfirmButton", this.OnConfirmButtonClick);
            m_MainCtrl.SetButtonClickListener("BindConfirmButton", this.OnBindConfirmButtonClick);
            m_MainCtrl.SetButtonClickListener("BlackButton", this.OnBackButtonClick);
        }

        private void OnBackButtonClick(UIControllerBase ctrl)
        {
            // Pauses first and then hands control back to the intent that opened this screen,
            // copying the current TargetMode onto it. This requires CurrentIntent to be a
            // UIIntentReturnable.
            Pause();

            var intent = (CurrentIntent as UIIntentReturnable);
            intent.PrevTaskIntent.TargetMode = CurrentIntent.TargetMode;
            UIManager.Instance.ReturnUITask(intent.PrevTaskIntent);
        }

        /// <summary>
        /// Handles the package upgrade: it uses the package price constant and string entry 4, and
        /// sends the request with isPackage set to true.
        /// </summary>
        private void OnBindConfirmButtonClick(UIControllerBase ctrl)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var haveRMB = playerCtx.GetLBCharacter().GetCurrencyByType(CurrencyType.CurrencyType_RealMoney);
            var cost = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_BattlePassUpgradePackagePrice).Value;
            // The configured price is cast to ulong to compare with the balance. For example, a
            // balance of 300 against a cost of 298 gives enough = true, while a balance of 200
            // selects the lack-of-money text and the add-currency branch.
            bool enough = haveRMB >= (ulong)cost;
            var msg = enough ? string.Format(BattlePassMainTask.GetStringTableForBattlePass(4), cost.ToString()) : StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GotoBlackMarket_LackOfRealMoney);

            // enough is captured when the button is clicked; the balance is not checked again when
            // the message box callback runs.
            MsgBoxUITask.ShowMsgBox(msg, () =>
            {
                if (enough)
                {
                    // The request callback runs only when the upgrade succeeds. The new entrance
                    // intent reuses this task's previous intent, so backing out of the entrance
                    // screen goes to whatever opened the purchase screen.
                    SendBattlePassRmbUpgradeReq(true, (end) =>
                    {
                        Pause();
                        var taskIntentReturnableForEntrance = (CurrentIntent as UIIntentReturnable);
                        taskIntentReturnableForEntrance.PrevTaskIntent.TargetMode = CurrentIntent.TargetMode;
                        var intent = new UIIntentReturnable(taskIntentReturnableForEntrance.PrevTaskIntent, "BattlePassEntranceTask");
                        var intentTask = UIManager.Instance.StartUITask(intent);
                        if(intentTask != null)
                        {
                            // The key joins the game user id with a fixed suffix, so the flag is
                            // stored per account. It is written only when StartUITask returned a
                            // task.
                            string adKey = PlayerCtx.m_gameUserId + "BattlePassOpenUpgradeFlag";
                            CommonUIUtil.SetClientPlayerPrefsInt(adKey, 1);
                        }
                    });
                }
                else
                {
                    // Pauses this screen only when the add-currency helper reports true through
                    // its callback.
                    void callback(bool ret)
                    {
                        if (ret)
                        {
                            Pause();
                        }
                    }
                    CommonUITaskHelper.ToAddCurrency(CurrencyType.CurrencyType_RealMoney, CurrentIntent,callback);
                }
            });
        }

        /// <summary>
        /// Handles the standard upgrade: same flow as the bind button, but with the upgrade price
        /// constant, string entry 3 and isPackage set to false.
        /// </summary>
        private void OnConfirmButtonClick(UIControllerBase ctrl)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var haveRMB = playerCtx.GetLBCharacter().GetCurrencyByType(CurrencyType.CurrencyType_RealMoney);
            var cost = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_BattlePassUpgradePrice).Value;
            bool enough = haveRMB >= (ulong)cost;
            var msg = enough ? string.Format(BattlePassMainTask.GetStringTableForBattlePass(3), cost.ToString()) : StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GotoBlackMarket_LackOfRealMoney);
            MsgBoxUITask.ShowMsgBox(msg, () =>
            {
                if (enough)
                {
                    SendBattlePassRmbUpgradeReq(false, (end) =>
                    {
                        Pause();
                        var taskIntentReturnableForEntrance = (CurrentIntent as UIIntentReturnable);
                        taskIntentReturnableForEntrance.PrevTaskIntent.TargetMode = CurrentIntent.TargetMode;
                        var intent = new UIIntentReturnable(taskIntentReturnableForEntrance.PrevTaskIntent, "BattlePassEntranceTask");
                        var intentTask = UIManager.Instance.StartUITask(intent);
                        if (intentTask != null)
                        {
                            string adKey = PlayerCtx.m_gameUserId + "BattlePassOpenUpgradeFlag";
                            CommonUIUtil.SetClientPlayerPrefsInt(adKey, 1);
                        }

                    });
                }
                else
                {
                    void callback(bool ret)
                    {
                        if (ret)
                        {
                            Pause();
                        }
                    }
                    CommonUITaskHelper.ToAddCurrency(CurrencyType.CurrencyType_RealMoney, CurrentIntent, callback);
                }
            });
        }

        /// <summary>
        /// onEnd receives false on a network error and true when the result is ErrorCodes.OK. For
        /// any other code, an error tip is shown and onEnd is not invoked, so the screen stays
        /// open.
        /// </summary>
        private void SendBattlePassRmbUpgradeReq(bool isPackage,Action<bool> onEnd)
        {
            Debug.Log("BattlePassRmbUpgradeReqTask  " + isPackage);
            var reqTask = new BattlePassRmbUpgradeReqTask(isPackage);
            reqTask.EventOnStop += (Task task) =>
            {
                var netTask = task as BattlePassRmbUpgradeReqTask;
                if (netTask.IsNetworkError)
                {
                    onEnd?.Invoke(false);
                    Debug.LogError("BattlePassRmbUpgradeReqTask  " + isPackage);
                    return;
                }
                if (netTask.ReqResult == (int)ErrorCodes.OK)
                {
                    onEnd.Invoke(true);
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(netTask.ReqResult,true);
                }
            };

            // The stop handler is attached before Start, so a stop raised while the request starts
            // is still observed.
            reqTask.Start();
            
        }

        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }


        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }


        /// <summary>
        /// Re-reads and casts the global player context on every access instead of caching it.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

    }
}
