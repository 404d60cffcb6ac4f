/*
 * Drives the game's entry screen while startup runs: it shows stage messages, moves a progress bar
 * and prompts the player for downloads and errors. On start it reads a localized "key,=text" table
 * into m_gameLangTextDict, which supplies every caption, poem line and message-box text used
 * later. Once the entry prefab loads, the three controllers are bound by array position and their
 * buttons are wired to the download and message-box handlers. The stage callbacks only set
 * m_loadingProcessValue, and OnTick copies it to the bar every frame. Message boxes use
 * m_onMsgBoxConfirmButtonClick to decide whether confirming continues the flow or quits the app.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using EllaLio.ConfigData;

using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ProjectX.Misc;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Runtime.SDK;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.SensitiveWords;
using EllaLio.ProjectX.Runtime.UI;

namespace EllaLio.ProjectX.Static
{
    /// <summary>
    /// 游戏入口 : 启动更新任务/预更新任务
    /// </summary>
    public class ProjectXGameEntryUITask : GameEntryUITaskBase
    {
        public const string TaskName = "ProjectXGameEntryUITask";

        /// <summary>
        /// Set only by ShowNetworkErrorMsgBox and consumed once by OnConfirmClick. While it is
        /// null, confirming any message box exits the SDK and quits the application.
        /// </summary>
        protected Action m_onMsgBoxConfirmButtonClick = null;
        /// <summary>
        /// Shared progress value in the 0 to 1 range. The stage callbacks write it and OnTick
        /// pushes it to the bar each frame, so a callback does not need to touch the bar itself.
        /// </summary>
        protected float m_loadingProcessValue = 0.0f;

        /// <summary>
        /// 等待sdk更新检查的时间
        /// </summary>
        protected const float WaitForSDKUpdateCheckTime = 7.0f;

        /// <summary>
        /// StreamingAssets处理的进度条区间
        /// </summary>
        protected const float LoadingProcess_StreamingAssetsStart = 0.0f;
        /// <summary>
        /// The stage boundaries rise in startup order (0, 0.05, 0.1, 0.15, 0.2, 0.25, 0.9, 1.0).
        /// Each stage's end callback snaps the bar to its boundary, and only config loading fills
        /// its range gradually.
        /// </summary>
        protected const float LoadingProcess_StreamingAssetsEnd = 0.05f;
        /// <summary>
        /// 下载Bundle数据的进度条区间
        /// </summary>
        protected const float LoadingProcess_DownLoadBundleDataEnd = 0.1f;
        /// <summary>
        /// 预更新Bundle资源的进度条区间
        /// </summary>
        protected const float LoadingProcess_PreloadBundleEnd = 0.15f;
        /// <summary>
        /// 加载Bundle Manifest的进度条区间
        /// </summary>
        protected const float LoadingProcess_LoadBundleManifestEnd = 0.20f;
        /// <summary>
        /// 加载动态链接库的进度条区间
        /// </summary>
        protected const float LoadingProcess_LoadDllEnd = 0.25f;
        /// <summary>
        /// 加载配置表的进度条区间
        /// </summary>
        protected const float LoadingProcess_LoadConfigDataEnd = 0.9f;
        /// <summary>
        /// 全部服完毕的进度条区间
        /// </summary>
        protected const float LoadingProcess_AllEnd = 1.0f;

        /// <summary>
        /// Base name of the language table; GameEntryLangPath appends the current localization to
        /// it.
        /// </summary>
        public string GameEntryLangName = "GameEntryLang";

        /// <summary>
        /// Total download size from the most recent NotifyUserDownloadAndWait call. It feeds the
        /// download tip and the byte count in the pre-update progress bar.
        /// </summary>
        private long m_downloadTotalBytes;
        /// <summary>
        /// 语言表
        /// </summary>
        Dictionary<int, string> m_gameLangTextDict = new Dictionary<int, string>();
        /// <summary>
        /// 入口界面显示的诗句
        /// </summary>
        string[][] m_entryUIPoemText;        
        /// <summary>
        /// UI层次
        /// </summary>
        private UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[]{
			new UITaskBase.LayerDesc{
				// The single UI layer. Every controller description below attaches to it by this
				// exact name.
				m_layerName = "EntryUILayer",
				m_layerResPath = "Assets/GameProject/Resources/UI/EntryUIPrefab.prefab",
				m_isUILayer = true,
			},
		};
        /// <summary>
        /// UI控制器
        /// </summary>
        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]{
            new UITaskBase.UIControllerDesc{
				// The order of these descriptions fixes the indices read in
				// PostOnLoadAllResCompleted: 0 is the main entry controller, 1 the message box and
				// 2 the update panel. Reordering them breaks those casts.
				m_attachLayerName = "EntryUILayer",
				m_attachPath = "EntryUIPrefab",
				m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Static.ProjectXGameEntryUIController"),
				m_ctrlName = "ProjectXGameEntryUIController",
			},
            new UITaskBase.UIControllerDesc{
				m_attachLayerName = "EntryUILayer",
				m_attachPath = "EntryUIPrefab/MsgBoxUIPrefab",
				m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.MsgBoxForEntryUIController"),
				m_ctrlName = "MsgBoxForEntryUIController",
			},
			new UITaskBase.UIControllerDesc{
				m_attachLayerName = "EntryUILayer",
				m_attachPath = "EntryUIPrefab/UpdateUIPrefab",
				m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Static.ProjectXGameUpdateAssetUIController"),
				m_ctrlName = "ProjectXGameUpdateAssetUIController",
			},
        };

        /// <summary>
        /// Filled only after the prefab loads. Until then the null checks in OnTick and UpdateView
        /// skip work, while most stage callbacks assume these fields are set.
        /// </summary>
        ProjectXGameEntryUIController m_mainCtrl;
        MsgBoxUIController m_msgBoxCtrl;
        ProjectXGameUpdateAssetUIController m_updateAssetUICtrl;

        public ProjectXGameEntryUITask(string taskName) : base(taskName)
        {
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The language table is read before the base pipeline starts, because UpdateView and
            // the message boxes index m_gameLangTextDict directly and would throw
            // KeyNotFoundException on a missing key.
            ReadGameEntryLange();
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnTick()
        {
            base.OnTick();
            if (m_mainCtrl != null)
            {
                // Repaints the bar from the shared value every frame, so a stage callback only has
                // to assign m_loadingProcessValue.
                m_mainCtrl.SetProcessBar(true, m_loadingProcessValue);
            }
        }

        protected override void PostOnLoadAllResCompleted()
        {
            // Indices follow m_uiCtrlDescArray. If a controller is not of the expected type, the
            // as-cast gives null, and the listener calls below would then fail.
            m_mainCtrl = m_uiCtrlArray[0] as ProjectXGameEntryUIController;
            m_msgBoxCtrl = m_uiCtrlArray[1] as MsgBoxUIController;
            m_updateAssetUICtrl = m_uiCtrlArray[2] as ProjectXGameUpdateAssetUIController;
            // Both update-panel cancel buttons go to the same handler, so either one refuses the
            // download and quits.
            m_msgBoxCtrl.SetButtonClickListener("m_confirmButton", OnConfirmClick);
            m_updateAssetUICtrl.SetButtonClickListener("ConfirmButton", OnStartDownloadClick);
            m_updateAssetUICtrl.SetButtonClickListener("CancelButton", OnCancelDownloadClick);
            m_updateAssetUICtrl.SetButtonClickListener("CancelUpdateButton", OnCancelDownloadClick);
            // Controllers and listeners are assigned before the base completion runs, so anything
            // the base triggers from here can already use them.
            base.PostOnLoadAllResCompleted();
        }

        protected override void UpdateView()
        {
            if (m_mainCtrl != null)
            {
                // Poem lines come from the language table and are built in ReadEntryUIPeom during
                // OnStart.
                m_mainCtrl.UpdateEntryUIText(m_entryUIPoemText);
            }
            UpdateStaticText();
        }

        //从网络获取服务器列表文本
        protected override IEnumerator InitServerSetting()
        {
            //设置游戏内置的服务器列表
            yield return GameTXTConfig.LoadGameConfig();

            //从downloadURLs.txt更新途径 服务器列表
            if (!EllaLio.ZendaNex.Runtime.GameManager.Instance.GameClientSetting.ResourcesSetting.DisableAssetBundleDownload)
            {
                // The callback stores the result in these locals. They hold the real values only
                // after the yield on the download coroutine returns.
                bool downloadRes = false;
                string downloadUrl = string.Empty;
                // Fetches the asset-bundle update server URL, then passes success and URL to
                // OnDownloadFromServer. That method either installs the URL or shows a blocking
                // error box.
                yield return HttpDownloadHelper.DownloadAssetBundleUpdateServerUrl(delegate (bool lres, string lurl)
                {
                    downloadRes = lres;
                    downloadUrl = lurl;
                });

                //下载资源文件操作
                yield return OnDownloadFromServer(downloadRes, downloadUrl);
            }

            //从通过网络 服务器列表
            yield return EllaLio.ZendaNex.Runtime.Tools.HttpUtil.DownloadFileFromHttp(GameTXTConfig.ServerInfoTxtURL, delegate (bool res, WWW www)
            {
                // Server info is parsed only on success. On failure only the WWW error is logged
                // and the flow continues without a server list.
                if (res)
                {
                    Debug.Log("成功获取 服务器信息文本");
                    ServerInfoTxtConfig.Instance.InitServerInfoConfig(www.text);
                }
                else
                {
                    Debug.LogError(string.Format("获取服务器信息文本 失败, 错误信息: {0}", www.error));
                }
            }, null, 5);
        }

        /// <summary>
        /// Runs during InitServerSetting and uses m_msgBoxCtrl in its failure branch, so it relies
        /// on PostOnLoadAllResCompleted having assigned the controllers.
        /// </summary>
        private IEnumerator OnDownloadFromServer(bool ret, string url)
        {
            if (ret)
            {
                Debug.Log(string.Format("ProjectXGameEntryUITask.EntryPipeLine start download from = {0}", url));
                // Routes later bundle downloads to the URL fetched from the update server.
                ResourceManager.Instance.SetDownloadBundleUrl(url);
            }
            else
            {
                Debug.LogError(string.Format("ProjectXGameEntryUITask.EntryPipeLine Failed to download from {0}", url));
                // Keys 19 and 20 give the failure message, 30 the confirm label and 23 the cancel
                // label. Because m_onMsgBoxConfirmButtonClick is not set here, confirming this box
                // quits the game.
                m_msgBoxCtrl.OnShowMsgBoxStart(m_gameLangTextDict[19], string.Empty, m_gameLangTextDict[20]);
                m_msgBoxCtrl.m_confirmButtonText.text = m_gameLangTextDict[30];
                m_msgBoxCtrl.m_cancelButtonText.text = m_gameLangTextDict[23];

                // The false argument is the same one used for every "show" box in this class;
                // OnConfirmClick uses the matching close process with true.
                UIPlayingEffectInfo showInfo = m_msgBoxCtrl.CreateShowBothOrConfirmProcess(false);
                CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, showInfo);
                PlayUIProcess(process, true, null, false);
                yield return null;
            }
        }

        protected override void OnStreamingAssetsFilesProcessingStart()
        {
            Debug.Log("OnStreamingAssetsFilesProcessingStart");
            m_mainCtrl.SetMsg("OnStreamingAssetsFilesProcessingStart");
            m_loadingProcessValue = LoadingProcess_StreamingAssetsStart;
        }

        protected override void OnStreamingAssetsFilesProcessingEnd(bool ret)
        {
            Debug.Log(string.Format("OnStreamingAssetsFilesProcessingEnd ret:{0}", ret));
            if (!ret)
            {
                m_mainCtrl.SetMsg("OnStreamingAssetsFilesProcessingEnd fail");
            }
            // The bar advances to 0.05 even when the stage failed. Failure is reported only
            // through the message text.
            m_loadingProcessValue = LoadingProcess_StreamingAssetsEnd;
        }

        protected override void OnBundleDataLoadingStart()
        {
            Debug.Log("OnBundleDataLoadingStart");
            m_mainCtrl.SetMsg("OnBundleDataLoadingStart");
        }

        protected override void OnBundleDataLoadingEnd(bool ret)
        {
            Debug.Log(string.Format("OnBundleDataLoadingEnd ret:{0}", ret));
            if (!ret)
            {
                m_mainCtrl.SetMsg("OnBundleDataLoadingEnd fail");
            }
            // This sets the bar to 0.1, which is above the 0.05 reached after
            // StreamingAssets.
            m_loadingProcessValue = LoadingProcess_DownLoadBundleDataEnd;
        }
        /// <summary>
        /// The version-mismatch box appears only after WaitForSDKUpdateCheckTime (7 seconds). Keys
        /// 21 and 22 supply its text, and confirming it quits, since no confirm callback is set.
        /// </summary>
        protected override void OnBasicVersionUnmatch()
        {
            PostDelayTimeExecuteAction(delegate ()
            {
                m_msgBoxCtrl.OnShowMsgBoxStart(m_gameLangTextDict[21], string.Empty, m_gameLangTextDict[22]);
                m_msgBoxCtrl.m_confirmButtonText.text = m_gameLangTextDict[30];
                m_msgBoxCtrl.m_cancelButtonText.text = m_gameLangTextDict[23];

                UIPlayingEffectInfo showInfo = m_msgBoxCtrl.CreateShowBothOrConfirmProcess(false);
                CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, showInfo);
                PlayUIProcess(process, true, null, false);
            }, WaitForSDKUpdateCheckTime);
        }

        protected override void NotifyUserDownloadAndWait(Int64 totalDownloadByte)
        {
            // The base pipeline waits after this call until the player accepts or refuses, either
            // through the buttons or automatically off mobile data.
            CheckDoloadAssetWIFIEnv(totalDownloadByte);
        }

        protected override void OnAssetBundlePreUpdateingRefuse()
        {
        }

        protected override void OnAssetBundlePreUpdateingStart()
        {
            Debug.Log("OnAssetBundlePreUpdateingStart");
            m_mainCtrl.SetMsg("OnAssetBundlePreUpdateingStart");
        }

        protected override void OnAssetBundlePreUpdateingEnd(bool ret)
        {
            Debug.Log(string.Format("OnAssetBundlePreUpdateingEnd ret:{0}", ret));
            if (!ret)
            {
                m_mainCtrl.SetMsg("OnAssetBundlePreUpdateingEnd fail");
            }
            // After pre-updating the bar moves to 0.15 and the update panel is switched to its
            // "Close" state. This reverses the "AppointShow" state set in CheckDoloadAssetWIFIEnv.
            m_loadingProcessValue = LoadingProcess_PreloadBundleEnd;
            m_mainCtrl.UpdateUIStateCtr.SetToUIStateExtra("Close", false, true, null);
        }

        protected override void OnAssetBundleManifestLoadingStart()
        {
            Debug.Log("OnAssetBundleManifestLoadingStart");
            m_mainCtrl.SetMsg("OnAssetBundleManifestLoadingStart");
        }

        protected override void OnAssetBundleManifestLoadingEnd(bool ret)
        {
            Debug.Log(string.Format("OnAssetBundleManifestLoadingEnd ret:{0}", ret));
            if (!ret)
            {
                m_mainCtrl.SetMsg("OnAssetBundleManifestLoadingEnd fail");
            }
            m_loadingProcessValue = LoadingProcess_LoadBundleManifestEnd;
        }

        protected override void OnLoadDynamicAssemblysStart()
        {
            Debug.Log("OnLoadDynamicAssemblysStart");
            m_mainCtrl.SetMsg("OnLoadDynamicAssemblysStart");
        }

        protected override void OnLoadDynamicAssemblysEnd(bool ret)
        {
            Debug.Log(string.Format("OnLoadDynamicAssemblysEnd ret:{0}", ret));
            if (!ret)
            {
                m_mainCtrl.SetMsg("OnLoadDynamicAssemblysEnd fail");
            }
            m_loadingProcessValue = LoadingProcess_LoadDllEnd;
        }

        protected override void OnStartLuaManagerStart()
        {
            Debug.Log("OnStartLuaManagerStart");
            m_mainCtrl.SetMsg("OnStartLuaManagerStart");
        }

        protected override void OnStartLuaManagerEnd(bool ret)
        {
            Debug.Log(string.Format("OnStartLuaManagerEnd ret:{0}", ret));
            if (!ret)
            {
                m_mainCtrl.SetMsg("OnStartLuaManagerEnd fail");
            }
        }

        protected override void OnStartHotfixManagerStart()
        {
            Debug.Log("OnStartHotfixManagerStart");
            m_mainCtrl.SetMsg("OnStartHotfixManagerStart");
        }

        protected override void OnStartHotfixManagerEnd(bool ret)
        {
            Debug.Log(string.Format("OnStartHotfixManagerEnd ret:{0}", ret));
            if (!ret)
            {
                m_mainCtrl.SetMsg("OnStartHotfixManagerEnd fail");
            }
        }

        protected override void OnLoadConfigDataStart()
        {
            Debug.Log("OnLoadConfigDataStart");
            m_mainCtrl.SetMsg("OnLoadConfigDataStart");
        }

        /// <summary>
        /// Maps config-loading progress into the 0.25–0.9 band. For example, processVal 0.5 gives
        /// 0.25 + 0.5 × 0.65 = 0.575. Values above 1 are clamped to 1, so the bar never passes 0.9
        /// here.
        /// </summary>
        protected override void OnLoadingConfigData(float processVal)
        {
            if (processVal > 1.0f)
            {
                processVal = 1.0f;
            }
            //从25%到90%
            m_loadingProcessValue = LoadingProcess_LoadDllEnd + processVal * (LoadingProcess_LoadConfigDataEnd - LoadingProcess_LoadDllEnd);
        }

        protected override void OnLoadConfigDataEnd(bool ret)
        {
            Debug.Log(string.Format("OnLoadConfigDataEnd ret:{0}", ret));
            if (!ret)
            {
                m_mainCtrl.SetMsg("OnLoadConfigDataEnd fail");
            }
            // The sensitive-word filter is filled only after config data has loaded, because it
            // reads the word list from that data. Every entry's Text is registered.
            m_loadingProcessValue = LoadingProcess_LoadConfigDataEnd;

            // 初始化脏词屏蔽
            Dictionary<int, ConfigDataSensitiveWords> configDataSensitiveWordsDict = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataSensitiveWords();
            foreach (KeyValuePair<int, ConfigDataSensitiveWords> kvp in configDataSensitiveWordsDict)
            {
                SensitiveWords.SensitiveWords.InitSensitiveWord(kvp.Value.Text);
            }
        }

        protected override void OnStartAudioManagerStart()
        {
            Debug.Log("OnStartAudioManagerStart");
            m_mainCtrl.SetMsg("OnStartAudioManagerStart");
        }

        /// <summary>
        /// The last stage before login. It always sets the bar to 1.0, applies the stored mute
        /// state and, unlike the other stages, does not report failure.
        /// </summary>
        protected override void OnStartAudioManagerEnd(bool ret)
        {
            Debug.Log(string.Format("OnStartAudioManagerEnd ret:{0}", ret));
            m_mainCtrl.SetMsg("OnStartAudioManagerEnd");
            AudioUtility.SetMuteState();
            m_loadingProcessValue = LoadingProcess_AllEnd;
        }

        protected override void LaunchLogin()
        {
            // The static relogin, return-to-login and waiting handlers are subscribed before
            // base.LaunchLogin. This makes sure they are in place for any network event raised
            // during login.
            NetWorkTransactionTask.EventReLoginBySession += ReLoginBySession;
            NetWorkTransactionTask.EventReturnToLoginUI += ReturnToLoginUI;
            NetWorkTransactionTask.EventShowUIWaiting += ShowUIWaiting;
            UIManager.Instance.EventReturnToLoginUI += ReturnToLoginUI;

            base.LaunchLogin();
        }

        protected override void UpdateView4StreamingAssetsFilesProcessing()
        {
        }

        protected override void UpdateView4BundleDataLoading()
        {
        }

        protected override void UpdateView4AssetBundlePreUpdateing()
        {
            // During pre-update the bar reads ResourceManager's percent directly instead of the
            // shared value, and the update panel shows downloaded bytes against
            // m_downloadTotalBytes.
            m_mainCtrl.SetProcessBar(true, ResourceManager.Instance.GetAssetBundleUpdateingPercent());
            m_updateAssetUICtrl.UpdateProgressBar(ResourceManager.Instance.GetAssetBundleUpdateingPercent(),
                                                  ResourceManager.Instance.GetPreUpdateingDownloadedBytes(),
                                                  m_downloadTotalBytes);
        }

        protected override void UpdateView4AssetBundleManifestLoading()
        {
        }

        /// <summary>
        /// Opens the relogin dialog task and passes the network layer's action into its intent. A
        /// failed start is only logged.
        /// </summary>
        static void ReLoginBySession(Action action)
        {
            ReloginBySessionUIIntent intent = new ReloginBySessionUIIntent("ReloginUITask", action, "WaitForReloginConfirm");
            UITaskBase uiTask = UIManager.Instance.StartUITask(intent, false, false, null, null);
            if (uiTask == null)
            {
                Debug.LogError("StartUITask for ReloginUITask fail");
                return;
            }
        }

        /// <summary>
        /// Starts the login task with both flags set to true, unlike the relogin task, which passes
        /// both as false.
        /// </summary>
        static void ReturnToLoginUI(bool isDataDirty)
        {
            UIIntent intent = new UIIntent("LoginUITask", null);
            UITaskBase uiTask = UIManager.Instance.StartUITask(intent, true, true , null, null);
            if (uiTask == null)
            {
                Debug.LogError("StartUITask for LoginUITask fail");
                return;
            }
        }

        static void ShowUIWaiting(bool isshow)
        {
        }

        /// <summary>
        /// Plays the close animation first and decides in its completion callback. A pending
        /// network-error callback runs once and is then cleared, so a later box without one falls
        /// back to exiting the SDK and quitting.
        /// </summary>
        private void OnConfirmClick(UIControllerBase ctrl)
        {
            UIPlayingEffectInfo showInfo = m_msgBoxCtrl.CreatCloseBothOrConfirmProcess(true);
            CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, showInfo);
            PlayUIProcess(process, true, delegate (UIProcess uiProcess, bool isComplete)
            {
                if (m_onMsgBoxConfirmButtonClick != null)
                {
                    m_onMsgBoxConfirmButtonClick();
                    m_onMsgBoxConfirmButtonClick = null;
                }
                else
                {
                    PDSDK.Instance.exit();
                    Application.Quit();
                }
            }, false);
        }

        protected override void StartInitSDK()
        {
            Debug.Log("LoginUITask::StartInitSDK");
            base.StartInitSDK();
            // The PD SDK starts only after the base SDK startup has run.
            StartPdSdkInit();
        }

        protected void StartPdSdkInit()
        {
            Debug.Log(string.Format("ProjectXGameEntryUITask::StartPDSDKInit isInit = {0}", PDSDK.Instance.isInit));
            // The SDK language is set only when login uses the SDK. Initialization itself runs
            // either way.
            if (ZendaNex.Runtime.GameManager.Instance.GameClientSetting.LoginSetting.LoginUseSDK)
            {
                SDKHelper.SetSdkLangueType(ZendaNex.Runtime.GameManager.Instance.CurrLocalization);
            }
            if (!PDSDK.Instance.isInit)
            {
                // If the SDK is not yet initialized, OnPdSdkInitEnd is subscribed and Init is
                // deferred until the network is reachable. If it is already initialized, the
                // completion handler runs at once.
                PDSDK.Instance.m_eventInitCallback += OnPdSdkInitEnd;
                ExecuteNetWorkOnNetReachable(PDSDK.Instance.Init);
            }
            else
            {
                OnPdSdkInitEnd(true);
            }
        }

        protected void OnPdSdkInitEnd(bool isSuccess)
        {
            Debug.Log(string.Format("ProjectXGameEntryUITask::OnPDSDKInitEnd isSuccess: {0}", isSuccess));

            // In iOS review mode, bundle downloading and pre-updating are turned off and the
            // download URL is emptied, in both the client settings and ResourceManager. This runs
            // before the success check, so it applies even when initialization fails.
            if (SDKHelper.IsIosReview)
            {
                ZendaNex.Runtime.GameManager.Instance.GameClientSetting.ResourcesSetting.DisableAssetBundleDownload = true;
                ZendaNex.Runtime.GameManager.Instance.GameClientSetting.ResourcesSetting.SkipAssetBundlePreUpdateing = true;
                ZendaNex.Runtime.GameManager.Instance.GameClientSetting.ResourcesSetting.AssetBundleDownloadUrlRoot = string.Empty;
                ResourceManager.Instance.SetDisableAssetBundleDownload(true);
                ResourceManager.Instance.SetSkipAssetBundlePreUpdateing(true);
                ResourceManager.Instance.SetDownloadBundleUrl(string.Empty);
            }

            // The handler unsubscribes before any retry, so the retry's fresh subscription in
            // StartPdSdkInit does not stack a second call.
            PDSDK.Instance.m_eventInitCallback -= OnPdSdkInitEnd;
            if (isSuccess)
            {
                OnSDKInitEnd(true, false);
            }
            else
            {
                Debug.LogError("ProjectXGameEntryUITask:::OnPdSdkInitEnd  faild, RetryExecuteNetWork StartInitSDK");
                RetryExecuteNetWork(StartPdSdkInit);
            }
        }

        protected override void OnStartRetryExecuteNetWork()
        {
        }

        protected override void ShowNetworkErrorMsgBox(string msg, Action onConfirm)
        {
            // Stores the caller's continuation so OnConfirmClick runs it in place of quitting.
            // Title and second text are empty, so only msg is shown.
            m_onMsgBoxConfirmButtonClick = onConfirm;
            m_msgBoxCtrl.OnShowMsgBoxStart(msg, string.Empty, string.Empty);
            UIPlayingEffectInfo showInfo = m_msgBoxCtrl.CreateShowBothOrConfirmProcess(false);
            CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, showInfo);
            PlayUIProcess(process, true, null, false);
        }

        protected override string GetNetworkErrorMsg()
        {
            // Key 31 holds the network error text.
            return m_gameLangTextDict[31];
        }

        private void UpdateStaticText()
        {
            // Keys 23 to 29 label the update panel and the main message. A missing key throws, so
            // the language table must define all of them.
            m_updateAssetUICtrl.CancelButtonText.text = m_gameLangTextDict[23];
            m_updateAssetUICtrl.ConfirmButtonText.text = m_gameLangTextDict[24];
            m_updateAssetUICtrl.CancelUpdateButtonText.text = m_gameLangTextDict[25];

            m_updateAssetUICtrl.UpdateText.text = m_gameLangTextDict[26];
            m_updateAssetUICtrl.TitleText.text = m_gameLangTextDict[27];
            m_updateAssetUICtrl.QuitHintText.text = m_gameLangTextDict[29];
            m_mainCtrl.Msg.text = m_gameLangTextDict[28];
        }
        /// <summary>
        /// 获取游戏入口语言表
        /// </summary>
        /// <returns></returns>
        IEnumerable<string> LoadGameEntryLang()
        {
            // Loads the table synchronously as a TextAsset from GameEntryLangPath and yields it
            // line by line. The reader is disposed once enumeration finishes.
            TextAsset textAsset = (TextAsset)ZendaNex.Runtime.Resource.ResourceManager.Instance.LoadResource(GameEntryLangPath, typeof(TextAsset));
            using (System.IO.TextReader rtStreamReader = new System.IO.StringReader(textAsset.text))
            {
                string line;
                while ((line = rtStreamReader.ReadLine()) != null)
                {
                    yield return line;
                }
            }
        }

        private void ReadGameEntryLange()
        {
            foreach(var item in LoadGameEntryLang())
            {
                // Each line must read "key,=text" with an integer key. For example, "26,=Updating"
                // stores 26 → "Updating", and any text after a second ",=" is dropped. An empty
                // line or a non-numeric key makes int.Parse throw, and a repeated key makes
                // Dictionary.Add throw.
                string pattern = ",=";
                string[] arr = Regex.Split(item, pattern, RegexOptions.IgnoreCase);
                int Key = int.Parse(arr[0]);
                string value = arr[1];
                m_gameLangTextDict.Add(Key,value);
            }
             
            //读取诗句
            ReadEntryUIPeom();
        }

        private void ReadEntryUIPeom()
        {
            // Builds four poem groups from keys 1 to 17, with 4, 4, 5 and 5 lines. The last group
            // is padded with a single space to reach five.
            m_entryUIPoemText = new string[][] {
                new string[]{
                    m_gameLangTextDict[1],
                    m_gameLangTextDict[2],
                    m_gameLangTextDict[3],
                    m_gameLangTextDict[4],
                },
                 new string[]{
                    m_gameLangTextDict[5],
                    m_gameLangTextDict[6],
                    m_gameLangTextDict[7],
                    m_gameLangTextDict[8],
                },
                new string[]{
                   m_gameLangTextDict[9],
                    m_gameLangTextDict[10],
                    m_gameLangTextDict[11],
                    m_gameLangTextDict[12],
                    m_gameLangTextDict[13],
                },
                new string[]{
                    m_gameLangTextDict[14],
                    m_gameLangTextDict[15],
                    m_gameLangTextDict[16],
                    m_gameLangTextDict[17],
                    " "
                },
        };
        }

        private void OnStartDownloadClick(UIControllerBase ctr)
        {
            // Starts the pre-download and refreshes the tip. The same path runs automatically with
            // a null controller when the player is not on mobile data.
            StartPreDownload();
            ShowDowloadTips(m_downloadTotalBytes, true);
        }

        private void OnCancelDownloadClick(UIControllerBase ctr)
        {
            // Refusing the download ends the application. There is no path that continues without
            // the update.
            RefusePreDownload();
            Application.Quit();
        }

        private void CheckDoloadAssetWIFIEnv(Int64 totalBytes)
        {
            // Clears the base's m_startBundlePreDownloadByPlayer and records the size before the
            // update panel is shown in its "AppointShow" state.
            m_startBundlePreDownloadByPlayer = null;
            m_downloadTotalBytes = totalBytes;
            m_mainCtrl.UpdateUIStateCtr.SetToUIStateExtra("AppointShow", false, true, null);
            // On a carrier data network the player is asked first (isWifi false). On any other
            // reachability, including none, the download starts at once.
            if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                ShowDowloadTips(totalBytes, false);
            }
            else
            {
                OnStartDownloadClick(null);
            }
        }

        private void ShowDowloadTips(Int64 totalBytes, bool isWifi)
        {
            // Key 18 is the tip text; the controller formats it with the byte total and the Wi-Fi
            // flag.
            m_updateAssetUICtrl.UpdateDoladAssetGroupTipView(totalBytes, isWifi, m_gameLangTextDict[18]);
        }

        protected override void OnStop()
        {
            base.OnStop();
            // Unused resources are released and the language data is cleared on stop. Clearing
            // matters because a later OnStart calls Add for the same keys again, which would throw
            // on duplicates.
            ResourceManager.Instance.UnloadUnusedResourceAll(null, null);
            if(m_mainCtrl != null)
            {
                m_mainCtrl.Clear();
            }
            m_gameLangTextDict.Clear();
            m_entryUIPoemText = null;
        }

        /// <summary>
        /// Produces "UI/GameEntryLang_" followed by the current localization, so each language has
        /// its own table resource.
        /// </summary>
        public string GameEntryLangPath { get { return string.Format("{0}/{1}_{2}", "UI", GameEntryLangName, ZendaNex.Runtime.GameManager.Instance.CurrLocalization); } }
        protected override UITaskBase.LayerDesc[] LayerDescArray { get { return m_layerDescArray; } }
        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray { get { return m_uiCtrlDescArray; } }
    }
}
