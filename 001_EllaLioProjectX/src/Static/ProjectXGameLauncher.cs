/*
 * Boots the game and then relays Unity lifecycle events into it. Start runs as a coroutine: on
 * Android it first waits for the main expansion (OBB) file, then turns off the camera on this
 * object, creates the game manager, starts the entry UI task and sets the event-system DPI. Once
 * m_gameManager is set, Update ticks it every frame. The other handlers pass on Escape presses,
 * quit, pause and native memory warnings. CmdProcess sends command text to a type it loads by name
 * and calls through reflection.
 */
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.PlayerContext;
using System;
using EllaLio.ProjectX.Runtime.SDK;

namespace EllaLio.ProjectX.Static
{
    public class ProjectXGameLauncher : MonoBehaviour
    {
        /// <summary>
        /// Set only once Start passes the OBB step and creation succeeds; Update, the back key,
        /// quit and pause handlers all test it for null, so they do nothing before then.
        /// </summary>
        ProjectXGameManager m_gameManager;
        /// <summary>
        /// Loaded lazily by CmdProcess and cached; if the load returns null it is tried again on
        /// every later call.
        /// </summary>
        Type m_gmCommandtype;
        /// <summary>
        /// Created once from m_gmCommandtype with its parameterless constructor and reused for
        /// every command.
        /// </summary>
        object m_gmCommandInstance;

        System.Collections.IEnumerator Start()
        {
            ProjectXGameEntryUITask entryTask = null;
            {
                bool ret = false;
                if (UnityEngine.Application.platform == RuntimePlatform.Android)
                {
                    // The callback sets ret before the nested coroutine ends, so the check below
                    // sees its outcome; if the callback never runs, ret stays false and Start
                    // stops.
                    yield return StartAndroidObbProcessing((lret) =>
                    {
                        ret = lret;
                    });
                    if (ret == false)
                    {
                        Debug.LogError("ProjectXGameLauncher fail after StartAndroidObbProcessing");
                        yield break;
                    }
                }
            }

            //Disable Black cover camera
            DisableBlackCoverCamera();

            m_gameManager = GameManager.CreateAndInitGameManager<ProjectXGameManager>();
            if (m_gameManager == null)
            {
                Debug.LogError("CreateAndInitGameManager start fail");
                yield break;
            }

            yield return null;
            UIManager.Instance.RegisterUITaskWithGroup("ProjectXGameEntryUITask", new TypeDNName(typeof(ProjectXGameEntryUITask).FullName), 0, null);
            // A start failure is only logged; Start still goes on to set the DPI.
            entryTask = UIManager.Instance.StartUITask(new UIIntent("ProjectXGameEntryUITask"), false) as ProjectXGameEntryUITask;
            if (entryTask == null)
            {
                Debug.LogError("ProjectXGameEntryUITask start fail");
            }

            // Sets the event-system DPI to 5% of screen DPI, rounded: a dpi of 320 gives 16, and
            // 440 gives 22.
            SceneManager.Instance.SetEventSystemDpi((int)Math.Round(Screen.dpi * 0.05f));
            SDKHelper.SDKDebug("1", string.Empty);

        }

        void DisableBlackCoverCamera()
        {
            Camera mainCamera= GetComponent<Camera>();
            if (mainCamera != null)
                mainCamera.enabled = false;
        }

        /// <summary>
        /// Android专用obb分包资源解析流程
        /// Start all Android obb download step: get main obb and patch obb from Google Play
        /// </summary>
        public System.Collections.IEnumerator StartAndroidObbProcessing(Action<bool> onEnd)
        {
            Debug.Log("ProjectXGameLauncher:StartAndroidObbProcessing ");

            // Each early exit reports false through onEnd, which makes Start stop before the game
            // manager is created.
            if (!GooglePlayObbDownloadManager.IsDownloaderAvailable())
            {
                Debug.LogError("Use GooglePlayDownloader only on Android device!");
                if (onEnd != null) onEnd(false);
                yield break;
            }

            IGooglePlayObbDownloader googlePlayObbDownloader = GooglePlayObbDownloadManager.GetGooglePlayObbDownloader();
            string expPath = googlePlayObbDownloader.GetExpansionFilePath();
            if (expPath == null)
            {
                Debug.LogError("External storage is not available!");
                if (onEnd != null) onEnd(false);
                yield break;
            }

            //设置key google play
            // Set your public key
            googlePlayObbDownloader.PublicKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
            Debug.Log("Init ObbDownloader  " + UnityEngine.Application.dataPath);
            // If the main OBB path already exists, no fetch is made and true is reported at once;
            // otherwise GetMainOBBPath is polled once per frame, so Start stays suspended until it
            // returns a path.
            if (googlePlayObbDownloader != null && googlePlayObbDownloader.GetMainOBBPath() == null)
            {
                // 触发下载
                googlePlayObbDownloader.FetchOBB();
                while (true)
                {
                    if (googlePlayObbDownloader.GetMainOBBPath() != null)
                        break;
                    yield return null;
                }
            }

            if (onEnd != null) onEnd(true);

        }

        void Update()
        {
            if (m_gameManager != null)
            {
                try
                {
                    // Exceptions are caught and only their message is logged, so Tick is called
                    // again on the next frame.
                    m_gameManager.Tick();
                }
                catch (System.Exception ex)
                {
                    Debug.LogError("  ******* m_gameManager.Tick exception:" + ex.Message);
                }
            }

        }

        void LateUpdate()
        {
            // While the shared flag is set, this frame's Escape check is skipped and the flag is
            // cleared, so each time the flag is set only one frame is skipped.
            if ((CommonUIGlobalState.m_hasFinishAndroidBackEvent))
            {
                CommonUIGlobalState.m_hasFinishAndroidBackEvent = false;
                return;
            }

            // In Unity, the Android back button reports as KeyCode.Escape.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnAndroidBackKeyUp();
            }

        }

        void OnAndroidBackKeyUp()
        {
            // Nothing happens until the manager reports ready and global UI input is enabled.
            if (m_gameManager == null
                || !m_gameManager.IsReady())
            {
                return;
            }

            if(!UIManager.Instance.IsGlobalUIInputEnable()){
                return ;
            }

            UITaskBase mLoginTask = UIManager.Instance.FindUITaskWithName("LoginUITask");
            LogOutBoxUITask mLogOutBoxUITask;
            // If a task named LoginUITask exists, the logout box opens in login-scene exit mode;
            // otherwise it opens in the default mode.
            if (mLoginTask != null)
            {
                mLogOutBoxUITask = LogOutBoxUITask.ShowLogOutGameBox(LogoutSceneMode.LoginSceneExitMode); ;
            }
            else
            {
                mLogOutBoxUITask = LogOutBoxUITask.ShowLogOutGameBox();
            }

            if (mLogOutBoxUITask == null)
            {
                UnityEngine.Debug.LogError("Logout Task Start Failed!");
                return;
            }

        }

        void OnApplicationQuit()
        {
            if (m_gameManager != null)
            {
                m_gameManager.OnApplicationQuit();
            }
        }

        public void CmdProcess(string text)
        {
            if (m_gameManager.PlayerContext == null)
            {
                Debug.LogError("PlayerContext doesn't init yet");
                return;
            }

            // Looks the type up by its full name through ClassLoader, then calls its
            // PreproccessCmd method by reflection with text as the single argument.
            if (m_gmCommandtype == null)
            {
                m_gmCommandtype = ClassLoader.Instance.LoadType(
                      new TypeDNName("EllaLio.ProjectX.Runtime.UI.ProjectXGMCommandProcess"));
            }

            if (m_gmCommandInstance == null && m_gmCommandtype != null)
            {
                m_gmCommandInstance = Activator.CreateInstance(m_gmCommandtype);
            }

            if (m_gmCommandInstance != null && m_gmCommandtype != null)
            {
                m_gmCommandtype.GetMethod("PreproccessCmd").Invoke(m_gmCommandInstance, new object[] { text });
            }

        }

        public void OnNativeMessage(string msg)
        {
            Debug.LogWarning("ProjectXGameLauncher OnNativeMessage:" + msg);
            // Only an exact ordinal match counts; all other messages are just logged.
            if (string.CompareOrdinal(msg, "applicationDidReceiveMemoryWarning") == 0)
            {
                // Memory is reclaimed only once the resource manager is in the
                // AssetBundleManifestLoadEnd state; in any other state the warning is only logged.
                // GC.Collect runs before UnloadUnusedResourceAll.
                if (ResourceManager.Instance != null
                    && ResourceManager.Instance.State == ResourceManager.RMState.AssetBundleManifestLoadEnd)
                {
                    System.GC.Collect();
                    Debug.LogWarning("ProjectXGameLauncher OnNativeMessage  GC.Collect()");
                    ResourceManager.Instance.UnloadUnusedResourceAll();
                    Debug.LogWarning("ProjectXGameLauncher OnNativeMessage  ResourceManager.Instance.UnloadUnusedResourceAll()");
                }
            }

        }

        /// <summary>
        /// 游戏切入后台，SDK需要此事件回调进行一些特殊需求接入
        /// </summary>
        void OnApplicationPause(bool isPause)
        {
            Debug.Log(string.Format("ProjectXGameLauncher.OnApplicationPause {0}", isPause));
            if (m_gameManager == null)
            {
                Debug.Log("ProjectXGameLauncher.OnApplicationPause m_gameManager is NULL");
                return;
            }
            // If PlayerContext is null or not a ProjectXPlayerContext, the cast gives null and
            // none of the calls below are made.
            ProjectXPlayerContext playerCtx = m_gameManager.PlayerContext as ProjectXPlayerContext;
            // A pause sends the pause notification and a resume sends the resume notification; in
            // both cases the flag is then passed to the player context's own OnApplicationPause.
            if (isPause)
            {
                if (playerCtx != null)
                {
                    playerCtx.SendClientAppPauseNtf();
                }
            }
            else
            {
                if (playerCtx != null)
                {
                    playerCtx.SendClientAppResumeNtf();
                }
            }

            if (playerCtx != null)
            {
                playerCtx.OnApplicationPause(isPause);
            }
        }

    }
}
