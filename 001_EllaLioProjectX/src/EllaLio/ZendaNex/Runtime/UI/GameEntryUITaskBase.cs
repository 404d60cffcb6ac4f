using System;
using System.Collections;
using EllaLio.ZendaNex.Runtime.Resource;
using UnityEngine;

namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// The first UI task of the game: once its view is up it runs the start-up steps in order,
    /// each announced by OnXxxStart and closed by OnXxxEnd(ret): the SDK, the server setting,
    /// the streaming assets, the bundle data, the asset pre-update, the asset manifest, the
    /// dynamic assemblies, the Lua manager, the hotfix manager, the config data, the audio
    /// manager and the graphics; then LaunchLogin starts the login. A step that fails stops the
    /// sequence there (its End hook has told the player).
    /// </summary>
    public abstract class GameEntryUITaskBase : NetWorkCheckUITask
    {
        // The player's answer to the download question: null until given.
        protected bool? m_startBundlePreDownloadByPlayer;

        protected bool m_isEntryPipeLineStarted;
        protected bool? m_sdkInitResult;
        protected bool m_needUpdateClient;

        // The step whose view is updated each tick.
        protected Action m_updateViewOnTick;

        protected GameEntryUITaskBase(string name)
            : base(name)
        {
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The steps start once the entry view is shown.
            return base.OnStart(intent, (ret) =>
            {
                if (onPipelineEnd != null)
                {
                    onPipelineEnd(ret);
                }
                if (ret && !m_isEntryPipeLineStarted)
                {
                    m_isEntryPipeLineStarted = true;
                    m_corutineHelper.StartCorutine(EntryPipeLine());
                }
            });
        }

        protected override void OnTick()
        {
            base.OnTick();
            if (m_updateViewOnTick != null)
            {
                m_updateViewOnTick();
            }
        }

        protected virtual IEnumerator EntryPipeLine()
        {
            var gameManager = GameManager.Instance;
            var resourceManager = ResourceManager.Instance;
            bool? ret;

            // SDK: the derived task reports its end through OnSDKInitEnd.
            m_sdkInitResult = null;
            StartInitSDK();
            while (m_sdkInitResult == null)
            {
                yield return null;
            }
            if (m_sdkInitResult == false || m_needUpdateClient)
            {
                Debug.LogError("GameEntryUITaskBase: SDK init fail");
                yield break;
            }

            yield return InitServerSetting();

            OnStreamingAssetsFilesProcessingStart();
            m_updateViewOnTick = UpdateView4StreamingAssetsFilesProcessing;
            ret = null;
            yield return resourceManager.StartStreamingAssetsFilesProcessing((lret) => ret = lret);
            m_updateViewOnTick = null;
            OnStreamingAssetsFilesProcessingEnd(ret == true);
            if (ret != true)
            {
                yield break;
            }

            OnBundleDataLoadingStart();
            m_updateViewOnTick = UpdateView4BundleDataLoading;
            ret = null;
            yield return resourceManager.StartBundleDataLoading((lret) => ret = lret);
            m_updateViewOnTick = null;
            OnBundleDataLoadingEnd(ret == true);
            if (ret != true)
            {
                yield break;
            }

            OnAssetBundlePreUpdateingStart();
            m_updateViewOnTick = UpdateView4AssetBundlePreUpdateing;
            ret = null;
            yield return resourceManager.StartAssetBundlePreUpdateing((lret) => ret = lret, NotifyUserDownloadAndWait, OnBasicVersionUnmatch);
            m_updateViewOnTick = null;
            if (m_startBundlePreDownloadByPlayer == false)
            {
                OnAssetBundlePreUpdateingRefuse();
            }
            OnAssetBundlePreUpdateingEnd(ret == true);
            if (ret != true)
            {
                yield break;
            }

            OnAssetBundleManifestLoadingStart();
            m_updateViewOnTick = UpdateView4AssetBundleManifestLoading;
            ret = null;
            yield return resourceManager.StartAssetBundleManifestLoading((lret) => ret = lret);
            m_updateViewOnTick = null;
            OnAssetBundleManifestLoadingEnd(ret == true);
            if (ret != true)
            {
                yield break;
            }

            OnLoadDynamicAssemblysStart();
            ret = null;
            gameManager.StartLoadDynamicAssemblys((lret) => ret = lret);
            while (ret == null)
            {
                yield return null;
            }
            OnLoadDynamicAssemblysEnd(ret == true);
            if (ret != true)
            {
                yield break;
            }

            // This build carries no Lua scripts, so there is no Lua manager to start.
            OnStartLuaManagerStart();
            OnStartLuaManagerEnd(true);

            OnStartHotfixManagerStart();
            ret = null;
            yield return gameManager.StartHotfixManager((lret) => ret = lret);
            OnStartHotfixManagerEnd(ret == true);
            if (ret != true)
            {
                yield break;
            }

            OnLoadConfigDataStart();
            ret = null;
            if (!gameManager.StartLoadConfigData((lret) => ret = lret, OnLoadingConfigData))
            {
                ret = false;
            }
            while (ret == null)
            {
                yield return null;
            }
            OnLoadConfigDataEnd(ret == true);
            if (ret != true)
            {
                yield break;
            }

            OnStartAudioManagerStart();
            ret = null;
            gameManager.StartAudioManager((lret) => ret = lret);
            while (ret == null)
            {
                yield return null;
            }
            OnStartAudioManagerEnd(ret == true);
            if (ret != true)
            {
                yield break;
            }

            ret = null;
            yield return gameManager.StartInitGraphSetting((lret) => ret = lret);
            while (ret == null)
            {
                yield return null;
            }
            gameManager.OnInitGraphSettingEnd(ret == true);
            if (ret != true)
            {
                Debug.LogError("GameEntryUITaskBase: init graph setting fail");
                yield break;
            }

            LaunchLogin();
        }

        #region SDK

        /// <summary>
        /// Starts the platform SDK; the derived task calls OnSDKInitEnd when it is ready.
        /// </summary>
        protected virtual void StartInitSDK()
        {
            Debug.Log("GameEntryUITaskBase.StartInitSDK");
        }

        /// <summary>
        /// needUpdateClient: the SDK found that the installed client must be replaced; the steps
        /// stop.
        /// </summary>
        protected void OnSDKInitEnd(bool isSuccess, bool needUpdateClient)
        {
            m_needUpdateClient = needUpdateClient;
            m_sdkInitResult = isSuccess;
        }

        #endregion

        #region asset pre-update

        /// <summary>
        /// The player agreed to download the update.
        /// </summary>
        protected void StartPreDownload()
        {
            m_startBundlePreDownloadByPlayer = true;
            ResourceManager.Instance.StartPreDownload();
        }

        /// <summary>
        /// The player refused the update; the pre-update ends as failed.
        /// </summary>
        protected void RefusePreDownload()
        {
            m_startBundlePreDownloadByPlayer = false;
            ResourceManager.Instance.RefusePreDownload();
        }

        /// <summary>
        /// Tells the player the size of the update; the answer is StartPreDownload or
        /// RefusePreDownload.
        /// </summary>
        protected abstract void NotifyUserDownloadAndWait(Int64 totalDownloadByte);

        protected virtual void OnBasicVersionUnmatch()
        {
        }

        protected virtual void OnAssetBundlePreUpdateingRefuse()
        {
        }

        #endregion

        /// <summary>
        /// Reads where the servers are (server lists, update address) before anything is fetched.
        /// </summary>
        protected virtual IEnumerator InitServerSetting()
        {
            yield break;
        }

        /// <summary>
        /// Registers the game's UI tasks, starts the login task and, once it is shown, stops this
        /// task.
        /// </summary>
        protected virtual void LaunchLogin()
        {
            var setting = GameManager.Instance.GameClientSetting.LoginSetting;
            if (!string.IsNullOrEmpty(setting.UITaskRegisterTypeDNName)
                && ClassLoader.Instance.CreateInstance(new TypeDNName(setting.UITaskRegisterTypeDNName)) == null)
            {
                Debug.LogError(string.Format("GameEntryUITaskBase.LaunchLogin fail to register the UI tasks with {0}", setting.UITaskRegisterTypeDNName));
                return;
            }
            var loginTask = UIManager.Instance.StartUITask(new UIIntent(setting.LoginUITaskName), false, false, null,
                (ret) =>
                {
                    if (ret)
                    {
                        Stop();
                    }
                });
            if (loginTask == null)
            {
                Debug.LogError(string.Format("GameEntryUITaskBase.LaunchLogin fail to start {0}", setting.LoginUITaskName));
            }
        }

        #region step hooks

        protected virtual void OnStreamingAssetsFilesProcessingStart() { }
        protected virtual void OnStreamingAssetsFilesProcessingEnd(bool ret) { }
        protected virtual void UpdateView4StreamingAssetsFilesProcessing() { }

        protected virtual void OnBundleDataLoadingStart() { }
        protected virtual void OnBundleDataLoadingEnd(bool ret) { }
        protected virtual void UpdateView4BundleDataLoading() { }

        protected virtual void OnAssetBundlePreUpdateingStart() { }
        protected virtual void OnAssetBundlePreUpdateingEnd(bool ret) { }
        protected virtual void UpdateView4AssetBundlePreUpdateing() { }

        protected virtual void OnAssetBundleManifestLoadingStart() { }
        protected virtual void OnAssetBundleManifestLoadingEnd(bool ret) { }
        protected virtual void UpdateView4AssetBundleManifestLoading() { }

        protected virtual void OnLoadDynamicAssemblysStart() { }
        protected virtual void OnLoadDynamicAssemblysEnd(bool ret) { }

        protected virtual void OnStartLuaManagerStart() { }
        protected virtual void OnStartLuaManagerEnd(bool ret) { }

        protected virtual void OnStartHotfixManagerStart() { }
        protected virtual void OnStartHotfixManagerEnd(bool ret) { }

        protected virtual void OnLoadConfigDataStart() { }
        protected virtual void OnLoadingConfigData(float processVal) { }
        protected virtual void OnLoadConfigDataEnd(bool ret) { }

        protected virtual void OnStartAudioManagerStart() { }
        protected virtual void OnStartAudioManagerEnd(bool ret) { }

        #endregion
    }
}
