using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using EllaLio.Utils;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.Tools;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;

namespace EllaLio.ZendaNex.Runtime
{
    /// <summary>
    /// The game's root object: made once at start by CreateAndInitGameManager, it reads the
    /// settings, owns the resource manager, the player context and its network client, the config
    /// data and the string tables, and ticks the clock, the tasks and the UI every frame. The
    /// game derives from it and fills in the hooks (Init*, On*End, Get*).
    /// </summary>
    public class GameManager
    {
        public enum GMState
        {
            None,
            Inited,
            DynamicAssemblysLoaded,
            HotfixManagerStarted,
            ConfigDataLoaded,
            AudioManagerStarted,
            InitGraphSettingEnd,
        }

        // Memory (MB) from which the device counts as rich enough to keep more resources loaded.
        protected const int MemoryRichThresholdMB = 3072;

        private static GameManager m_instance;

        protected GMState m_state = GMState.None;
        protected GameClientSetting m_gameClientSetting;
        protected string m_currLocalization;
        protected ResourceManager m_resourceManager;
        protected PlayerContextBase m_playerContext;
        protected IPlayerContextNetworkClient m_networkClient;
        protected ClientConfigDataLoaderBase m_configDataLoader;
        protected StringTableManagerBase m_stringTableManager;
        protected AudioManager m_audioManager;
        protected TinyCorutineHelper m_corutineHelper = new TinyCorutineHelper();
        protected Dictionary<string, object> m_gameManagerParamDict = new Dictionary<string, object>();

        /// <summary>
        /// Creates the game manager of type T and initializes it; null when that fails. Only one
        /// exists: a second call returns the first one.
        /// </summary>
        public static T CreateAndInitGameManager<T>() where T : GameManager, new()
        {
            if (m_instance != null)
            {
                return m_instance as T;
            }
            var gameManager = new T();
            m_instance = gameManager;
            if (!gameManager.Initlize())
            {
                Debug.LogError("GameManager.CreateAndInitGameManager Initlize fail");
                m_instance = null;
                return null;
            }
            return gameManager;
        }

        public static GameManager Instance
        {
            get { return m_instance; }
        }

        public virtual bool Initlize()
        {
            StartClientLog();
            Debug.Log("GameManager.Initlize");
            ClassLoader.CreateClassLoader();
            if (!InitlizeGameSetting())
            {
                return false;
            }

            m_currLocalization = PlayerPrefs.HasKey(LocalizationPrefKey)
                ? PlayerPrefs.GetString(LocalizationPrefKey)
                : GetDefaultLocalization();

            m_resourceManager = ResourceManager.CreateResourceManager();
            if (!m_resourceManager.Initlize(m_gameClientSetting.ResourcesSetting))
            {
                Debug.LogError("GameManager.Initlize ResourceManager fail");
                return false;
            }

            // The network client is made for the player context, which it reports to, so the
            // context comes first.
            if (!InitPlayerContext() || m_playerContext == null)
            {
                Debug.LogError("GameManager.Initlize InitPlayerContext fail");
                return false;
            }
            if (!InitGameNetworkClient())
            {
                Debug.LogError("GameManager.Initlize InitGameNetworkClient fail");
                return false;
            }
            m_playerContext.SetNetworkClient(m_networkClient);

            m_state = GMState.Inited;
            return true;
        }

        /// <summary>
        /// Once a frame: the clock first, then the resources, the network (through the player
        /// context), the tasks and the UI.
        /// </summary>
        public virtual void Tick()
        {
            try
            {
                Timer.Tick();
                m_corutineHelper.Tick();
                if (m_resourceManager != null)
                {
                    m_resourceManager.Tick();
                }
                if (m_playerContext != null)
                {
                    m_playerContext.Tick();
                }
                if (m_audioManager != null)
                {
                    m_audioManager.Tick();
                }
                TaskManager.Instance.Tick();
                UIManager.Instance.Tick();
            }
            catch (Exception)
            {
                OnGameManagerException();
                throw;
            }
        }

        public virtual void OnApplicationQuit()
        {
            Debug.Log("GameManager.OnApplicationQuit");
            SaveDataSection();
            PlayerPrefs.Save();
            // The hotfix's replacements go with the game (a start in the same process begins as built).
            wxb.hotMgr.Release();
            // The game is over: a new start makes a new manager.
            if (m_instance == this)
            {
                m_instance = null;
            }
        }

        #region settings and localization

        protected const string LocalizationPrefKey = "Localization";

        /// <summary>
        /// Reads the settings (of the type named, GameClientSetting by default) from
        /// StreamingAssets/GameClientSetting.json; without that file the defaults stand.
        /// </summary>
        protected virtual bool InitlizeGameSetting(string gameSettingTypeName = null)
        {
            var settingType = typeof(GameClientSetting);
            if (!string.IsNullOrEmpty(gameSettingTypeName))
            {
                settingType = ClassLoader.Instance.LoadType(new TypeDNName(gameSettingTypeName));
                if (settingType == null || !typeof(GameClientSetting).IsAssignableFrom(settingType))
                {
                    Debug.LogError(string.Format("GameManager.InitlizeGameSetting fail: {0} is not a GameClientSetting", gameSettingTypeName));
                    return false;
                }
            }

            var path = Path.Combine(Application.streamingAssetsPath, GameClientSetting.SettingFileName);
            if (!File.Exists(path))
            {
                Debug.LogWarning(string.Format("GameManager.InitlizeGameSetting: no {0}, the default settings are used", path));
                m_gameClientSetting = Activator.CreateInstance(settingType) as GameClientSetting;
                return ApplySettingOption();
            }
            try
            {
                var options = new JsonSerializerOptions
                {
                    IncludeFields = true,
                    ReadCommentHandling = JsonCommentHandling.Skip,
                    AllowTrailingCommas = true,
                };
                m_gameClientSetting = JsonSerializer.Deserialize(File.ReadAllText(path), settingType, options) as GameClientSetting;
            }
            catch (Exception e)
            {
                Debug.LogError(string.Format("GameManager.InitlizeGameSetting fail to read {0}: {1}", path, e.Message));
                return false;
            }
            return m_gameClientSetting != null && ApplySettingOption();
        }

        /// <summary>
        /// The start's option "--setting FILE": the fields that FILE names are laid over the
        /// settings read (e.g. { "HotfixSettings": { "EnableHotfix": true } }), the others stay.
        /// </summary>
        private bool ApplySettingOption()
        {
            string[] args = Environment.GetCommandLineArgs();
            int at = Array.IndexOf(args, "--setting");
            if (at < 0 || at + 1 >= args.Length)
            {
                return true;
            }
            try
            {
                Newtonsoft.Json.JsonConvert.PopulateObject(File.ReadAllText(args[at + 1]), m_gameClientSetting);
            }
            catch (Exception e)
            {
                Debug.LogError(string.Format("GameManager.InitlizeGameSetting fail to read {0}: {1}", args[at + 1], e.Message));
                return false;
            }
            return true;
        }

        protected virtual string GetDefaultLocalization()
        {
            return m_gameClientSetting.StringTableSetting.LocalizationDefault;
        }

        /// <summary>
        /// Switches the language, keeps it for the next start and, when the string tables are
        /// loaded, makes them follow; then the client goes back to its login (Return2Login, as the
        /// log out does), where the screens start again in the new language: the language screens'
        /// confirm has stopped its screen for this re-login.
        /// </summary>
        public void SetLocalization(string localization, Action<bool> onEnd = null)
        {
            if (string.IsNullOrEmpty(localization))
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            m_currLocalization = localization;
            PlayerPrefs.SetString(LocalizationPrefKey, localization);
            PlayerPrefs.Save();
            if (m_stringTableManager != null)
            {
                m_stringTableManager.SetLocalization(localization);
            }
            Return2Login();
            if (onEnd != null)
            {
                onEnd(true);
            }
        }

        #endregion

        #region start-up steps (run by GameEntryUITaskBase)

        /// <summary>
        /// Loads the assemblies that the settings list beside the game's (none by default) and
        /// makes their types known to the ClassLoader.
        /// </summary>
        public void StartLoadDynamicAssemblys(Action<bool> onEnd)
        {
            bool ret = true;
            foreach (var assemblyName in m_gameClientSetting.DynamicAssemblySetting.DynamicAssemblyNames)
            {
                try
                {
                    ClassLoader.Instance.AddAssembly(Assembly.Load(new AssemblyName(assemblyName)));
                }
                catch (Exception e)
                {
                    Debug.LogError(string.Format("GameManager.StartLoadDynamicAssemblys fail to load {0}: {1}", assemblyName, e.Message));
                    ret = false;
                }
            }
            if (ret)
            {
                m_state = GMState.DynamicAssemblysLoaded;
            }
            OnLoadDynamicAssemblysCompleted(ret, onEnd);
        }

        protected virtual void OnLoadDynamicAssemblysCompleted(bool ret, Action<bool> onEnd)
        {
            if (onEnd != null)
            {
                onEnd(ret);
            }
        }

        /// <summary>
        /// Starts the hotfix runtime when the settings enable it: HotfixManager (named by
        /// HotfixSettings.HotfixManagerTypeDNName) loads the hotfix assembly from its asset. A
        /// disabled hotfix leaves the game as built.
        /// </summary>
        public IEnumerator StartHotfixManager(Action<bool> onEnd)
        {
            if (m_gameClientSetting.HotfixSettings.EnableHotfix)
            {
                var hotfixManagerType = ClassLoader.Instance.LoadType(new TypeDNName(m_gameClientSetting.HotfixSettings.HotfixManagerTypeDNName));
                var createMethod = hotfixManagerType == null ? null : hotfixManagerType.GetMethod("CreateHotfixManager", BindingFlags.Public | BindingFlags.Static);
                var initMethod = hotfixManagerType == null ? null : hotfixManagerType.GetMethod("Init", BindingFlags.Public | BindingFlags.Instance);
                if (createMethod == null || initMethod == null)
                {
                    Debug.LogError("GameManager.StartHotfixManager fail: no HotfixManager");
                    onEnd(false);
                    yield break;
                }
                var hotfixManager = createMethod.Invoke(null, null);
                yield return initMethod.Invoke(hotfixManager, null) as IEnumerator;
            }
            m_state = GMState.HotfixManagerStarted;
            if (onEnd != null)
            {
                onEnd(true);
            }
        }

        /// <summary>
        /// Creates the config data loader named by the settings and starts loading the tables
        /// read at start; onProgress gets the loaded share (0..1) as tables come in.
        /// </summary>
        public bool StartLoadConfigData(Action<bool> onEnd, Action<float> onProgress)
        {
            var loaderTypeDNName = new TypeDNName(m_gameClientSetting.ConfigDataSetting.ConfigDataLoaderTypeDNName);
            m_configDataLoader = ClassLoader.Instance.CreateInstance(loaderTypeDNName) as ClientConfigDataLoaderBase;
            if (m_configDataLoader == null)
            {
                Debug.LogError(string.Format("GameManager.StartLoadConfigData fail to create {0}", loaderTypeDNName));
                return false;
            }
            m_configDataLoader.EventOnLoadingProgress += onProgress;
            int initLoadDataCount;
            return m_configDataLoader.StartInitializeFromAsset(
                (ret) =>
                {
                    m_configDataLoader.EventOnLoadingProgress -= onProgress;
                    if (!ret)
                    {
                        onEnd(false);
                        return;
                    }
                    var stringTableManagerTypeDNName = new TypeDNName(m_gameClientSetting.StringTableSetting.StringTableManagerTypeDNName);
                    m_stringTableManager = ClassLoader.Instance.CreateInstance(stringTableManagerTypeDNName) as StringTableManagerBase;
                    if (m_stringTableManager == null || !m_stringTableManager.Initlize(m_configDataLoader, m_currLocalization))
                    {
                        Debug.LogError(string.Format("GameManager.StartLoadConfigData fail to make the string table manager {0}", stringTableManagerTypeDNName));
                        onEnd(false);
                        return;
                    }
                    m_state = GMState.ConfigDataLoaded;
                    if (!OnLoadConfigDataEnd(onEnd))
                    {
                        onEnd(false);
                    }
                },
                out initLoadDataCount);
        }

        /// <summary>
        /// Runs after the tables have loaded; it must call onEnd when its own work ends, or
        /// return false (and not call it) when it cannot start.
        /// </summary>
        protected virtual bool OnLoadConfigDataEnd(Action<bool> onEnd)
        {
            onEnd(true);
            return true;
        }

        /// <summary>
        /// Makes the audio manager; the game names the table files its sounds are described in.
        /// </summary>
        public void StartAudioManager(Action<bool> onEnd)
        {
            var configDataFiles = GetAudioManagerInitConfigData();
            Debug.Log(string.Format("GameManager.StartAudioManager with {0} config files", configDataFiles == null ? 0 : configDataFiles.Count));
            m_audioManager = new AudioManager();
            m_state = GMState.AudioManagerStarted;
            if (onEnd != null)
            {
                onEnd(true);
            }
        }

        protected virtual Dictionary<string, string> GetAudioManagerInitConfigData()
        {
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// Sets the graphics up for the device; onEnd reports the end.
        /// </summary>
        public virtual IEnumerator StartInitGraphSetting(Action<bool> onEnd)
        {
            if (onEnd != null)
            {
                onEnd(true);
            }
            yield break;
        }

        /// <summary>
        /// Called by the entry task when the graphics are set: the game is ready.
        /// </summary>
        public void OnInitGraphSettingEnd(bool ret)
        {
            if (ret)
            {
                m_state = GMState.InitGraphSettingEnd;
            }
        }

        #endregion

        #region player context and network

        public virtual bool InitPlayerContext()
        {
            return m_playerContext != null;
        }

        public virtual bool InitGameNetworkClient()
        {
            return m_networkClient != null;
        }

        public PlayerContextBase PlayerContext
        {
            get { return m_playerContext; }
        }

        public T GetPlayerContext<T>() where T : PlayerContextBase
        {
            return m_playerContext as T;
        }

        /// <summary>
        /// The account that logged in last; per-user files are kept under it.
        /// </summary>
        public string LoginUserId
        {
            get;
            set;
        }

        /// <summary>
        /// Set by the login when the account or server differs from the last login.
        /// </summary>
        public bool IsLoginUserSettingChanged
        {
            get;
            set;
        }

        /// <summary>
        /// Goes back to the login: stops the game's tasks and UI (Clear4Return2Login), drops the
        /// connection and makes a new player context and client, then raises the return-to-login
        /// event (NetWorkTransactionTask.EventReturnToLoginUI). isCacheDataDirty asks to throw the cached player data away.
        /// </summary>
        public void Return2Login(bool isCacheDataDirty = false, bool raiseReturnToLoginEvent = true)
        {
            Debug.Log(string.Format("GameManager.Return2Login isCacheDataDirty={0}", isCacheDataDirty));
            SaveDataSection();
            Clear4Return2Login(isCacheDataDirty);
            if (m_networkClient != null)
            {
                m_networkClient.Disconnect();
                m_networkClient.Close();
                m_networkClient = null;
            }
            m_playerContext = null;
            if (!InitPlayerContext() || m_playerContext == null || !InitGameNetworkClient())
            {
                Debug.LogError("GameManager.Return2Login fail to rebuild the player context");
                return;
            }
            m_playerContext.SetNetworkClient(m_networkClient);
            if (raiseReturnToLoginEvent)
            {
                NetWorkTransactionTask.ReturnToLoginUI(isCacheDataDirty);
            }
        }

        /// <summary>
        /// Stops every task of the logged-in game.
        /// </summary>
        public virtual void Clear4Return2Login(bool isCacheDataDirty)
        {
            TaskManager.Instance.StopAllTasks();
            UIManager.Instance.GlobalUIInputClearForReLogin();
        }

        /// <summary>
        /// Clears what a re-login by session must not keep.
        /// </summary>
        public virtual void Clear4Relogin()
        {
        }

        protected virtual void SaveDataSection()
        {
        }

        protected virtual void OnGameManagerException()
        {
            Debug.LogError("GameManager tick exception");
        }

        #endregion

        #region resources, config data, string tables

        public GameClientSetting GameClientSetting
        {
            get { return m_gameClientSetting; }
        }

        public string CurrLocalization
        {
            get { return m_currLocalization; }
        }

        public ClientConfigDataLoaderBase ConfigDataLoader
        {
            get { return m_configDataLoader; }
        }

        public StringTableManagerBase StringTableManager
        {
            get { return m_stringTableManager; }
        }

        public AudioManager AudioManager
        {
            get { return m_audioManager; }
        }

        /// <summary>
        /// True on devices with at least MemoryRichThresholdMB of memory; they keep more
        /// resources loaded between scenes.
        /// </summary>
        public bool IsMemoryRich()
        {
            return SystemInfo.systemMemorySize >= MemoryRichThresholdMB;
        }

        public void SetGameManagerParam(string key, object value)
        {
            m_gameManagerParamDict[key] = value;
        }

        public object GetGameManagerParam(string key)
        {
            object value;
            m_gameManagerParamDict.TryGetValue(key, out value);
            return value;
        }

        /// <summary>
        /// The param under key as T; null when it is missing or of another type.
        /// </summary>
        public T GetGameManagerParam<T>(string key) where T : class
        {
            return GetGameManagerParam(key) as T;
        }

        #endregion

        #region client log upload

        /// <summary>
        /// Sends the client's log file, with the player's description of the problem, to the
        /// upload address of the server list; onEnd tells whether the server took it.
        /// </summary>
        public IEnumerator UploadClientLogFile(Action<bool> onEnd, string bugDesc = "")
        {
            var url = GetClientLogUploadUrl();
            var logPath = ClientLogFilePath;
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(logPath) || !File.Exists(logPath))
            {
                Debug.LogError("GameManager.UploadClientLogFile fail: no upload url or no log file");
                onEnd(false);
                yield break;
            }
            var saveName = GetUploadFileServerSaveName(Path.GetFileName(logPath));
            byte[] content;
            using (var stream = new FileStream(logPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                content = memory.ToArray();
            }
            var upload = HttpUtil.UploadFile(url, saveName, content, bugDesc);
            while (!upload.IsCompleted)
            {
                yield return null;
            }
            onEnd(upload.Status == System.Threading.Tasks.TaskStatus.RanToCompletion && upload.Result);
        }

        // The log of this run, which UploadClientLogFile sends.
        protected StreamWriter m_clientLogWriter;

        protected string ClientLogFilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "ClientLog.txt"); }
        }

        /// <summary>
        /// Starts a new client log file and writes every engine log line to it.
        /// </summary>
        protected void StartClientLog()
        {
            try
            {
                m_clientLogWriter = new StreamWriter(new FileStream(ClientLogFilePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite));
                m_clientLogWriter.AutoFlush = true;
            }
            catch (IOException e)
            {
                Debug.LogWarning(string.Format("GameManager can not write the client log: {0}", e.Message));
                return;
            }
            Debug.LogWritten += (logType, message) =>
            {
                // The engine may log from other threads.
                lock (m_clientLogWriter)
                {
                    m_clientLogWriter.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, logType, message));
                }
            };
        }

        protected virtual string GetClientLogUploadUrl()
        {
            return null;
        }

        protected virtual string GetUploadFileServerSaveName(string srcFileName)
        {
            return srcFileName;
        }

        #endregion
    }
}
