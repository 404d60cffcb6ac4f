/*
 * Adapts the engine's GameManager to this game. Initialization registers scene-animation, video
 * and audio-compressor implementations, and a CRI audio provider when the setting enables it; each
 * tick also drives translation and a timed re-download of the asset-bundle update server URL. The
 * player context, network client, GDB config loader and character filter are created by reflection
 * through ClassLoader from Assembly-CSharp type names, and the network client gets
 * DeserializeProtoBufMessage as its protobuf decoder. Graphic quality comes from PlayerPrefs or
 * the device rating before shaders are preloaded. Login-return and relogin paths stop UI tasks and
 * clear voice, chat and cache state, and exceptions mark data sections dirty in PlayerPrefs.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.Tools;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.PropertiesCalculater;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Runtime.SDK;
using EllaLio.ProjectX.Runtime.UI;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Static
{
    public class ProjectXGameManager : GameManager
    {
        /// <summary>
        /// Holds the instantiated shader preload prefab so it stays referenced after
        /// StartInitGraphSetting has returned.
        /// </summary>
        protected GameObject m_preLoadShaderGo;
        /// <summary>
        /// Deadline for the next update-server URL download; DateTime.MinValue means nothing is
        /// scheduled, and the next tick then schedules one.
        /// </summary>
        protected DateTime m_downLoadAssetBundleUpdateServerUrlOutTime = DateTime.MinValue;
        /// <summary>
        /// Delay in seconds between update-server URL downloads, measured from the tick that
        /// schedules the deadline.
        /// </summary>
        protected const float DownLoadAssetBundleUpdateServerUrlDelayTime = 600f;

        /// <summary>
        /// Runs the base initialization first, then registers the game's implementations whatever
        /// the base returned, and passes the base result on. The overflow-text handler is added to
        /// a static event, so each call adds another subscription.
        /// </summary>
        public override bool Initlize()
        {
            var ret = base.Initlize();
            SceneAnimationPlayerHelper.RegistSceneAnimationCreator(new ProjectXSceneAnimationPlayerCreator());
            CGPlayerHelper.RegistIVideoPlayerCreator(new CriVideoPlayerCreator());
            AudioCompressorHelper.AudioCompressor = new AudioCompressor();
            if (GameManager.Instance.GameClientSetting.AudioSetting.EnableCRI)
            {
                AudioManager4CRI.Instance.SetCRIProvider(new CRIProvider());
            }
            TextSupportStringOverflow.EventOnOverflowTextClick += OnOverflowTextClick;
            return ret;
        }

        public override void Tick()
        {
            base.Tick();
            TranslateManager.Instance.Tick();
            TickDownloadAssetBundleUpdateServerUrl();
        }

        /// <summary>
        /// The argument is ignored: the base always gets the full name of
        /// ProjectXGameClientSetting, so that setting type is the one loaded.
        /// </summary>
        protected override bool InitlizeGameSetting(string gameSettingTypeName = null)
        {
            return base.InitlizeGameSetting(typeof(ProjectXGameClientSetting).FullName);
        }

        /// <summary>
        /// In the Windows editor, and whenever login does not use the SDK, the configured default
        /// is used; only SDK logins outside the editor take the language from the system through
        /// the SDK.
        /// </summary>
        protected override string GetDefaultLocalization()
        {
            if(Application.platform == RuntimePlatform.WindowsEditor)
            {
                return GameClientSetting.StringTableSetting.LocalizationDefault;
            }
            else if(GameClientSetting.LoginSetting.LoginUseSDK)
            {   
                return SDKHelper.GetLanguageTypeSimpleNameByCurrSystemLangue();
            }
            else
            {
                return GameClientSetting.StringTableSetting.LocalizationDefault;
            }
        }

        /// <summary>
        /// Picks the quality level, applies it, then starts loading the shader preload prefab and
        /// returns that load's enumerator. onEnd is not called here; it goes on to
        /// CreateFakeMaterials, which runs in a separate coroutine once the prefab has loaded.
        /// </summary>
        public override IEnumerator StartInitGraphSetting(Action<bool> onEnd)
        {
            Debug.Log(string.Format(
                "SystemInfo DeviceName: {0}; DeviceMode {1}; Memory:{2};",
                SystemInfo.deviceName,
                SystemInfo.deviceModel,
                SystemInfo.systemMemorySize));

            var graphicQualityLevel = LogicBlockUserSettingClient.GraphicQualityLevel.None;
            // A missing key leaves the level at None, which sends the code down the device-rating
            // path below.
            if (PlayerPrefs.HasKey("GraphicQualityLevel"))
            {
                graphicQualityLevel = (LogicBlockUserSettingClient.GraphicQualityLevel)PlayerPrefs.GetInt("GraphicQualityLevel");
            }

            if (graphicQualityLevel == LogicBlockUserSettingClient.GraphicQualityLevel.None)
            {
                DeviceRatingLevel deviceRatingLevel = DeviceInfoRatingHelper.GetCurrSystemInfoRatingLevel();
                graphicQualityLevel = GetGraphicQualityLevelByDeviceRateLevel(deviceRatingLevel);
                GraphicSettingHelper.SetGraphicSettingLevel(graphicQualityLevel);
                // Saving the derived level means later launches find the key and skip the device
                // rating. A level the player stores themselves is applied as is.
                PlayerPrefs.SetInt("GraphicQualityLevel", (int)graphicQualityLevel);
                PlayerPrefs.Save();
            }
            else
            {
                GraphicSettingHelper.SetGraphicSettingLevel(graphicQualityLevel);
            }
            return
            ResourceManager.Instance.LoadAsset<GameObject>(
                "Assets/GameProject/RuntimeAssets/Shaders_ABS/PreLoadShaderPrefab.prefab",
                (string path, GameObject asset) =>
                {
                    // Assumes the prefab carries a ShaderReferenceDesc; GetComponent would return
                    // null if it did not.
                    m_preLoadShaderGo = UnityEngine.GameObject.Instantiate(asset);
                    var shaderRefDesc = m_preLoadShaderGo.GetComponent<ShaderReferenceDesc>();
                    m_corutineHelper.StartCorutine(shaderRefDesc.CreateFakeMaterials(onEnd));
                },
                false,
                true);
        }

        /// <summary>
        /// Maps the device rating to a quality level: unsupported and low map to Low, medium to
        /// Medium and high to High. Any other rating value falls through to Medium.
        /// </summary>
        LogicBlockUserSettingClient.GraphicQualityLevel GetGraphicQualityLevelByDeviceRateLevel(DeviceRatingLevel deviceRatingLevel)
        {
            switch (deviceRatingLevel)
            {
                case DeviceRatingLevel.DeviceRatingLevel_UnSupported:
                case DeviceRatingLevel.DeviceRatingLevel_Low:
                    return LogicBlockUserSettingClient.GraphicQualityLevel.Low;
                case DeviceRatingLevel.DeviceRatingLevel_Medium:
                    return LogicBlockUserSettingClient.GraphicQualityLevel.Medium;
                case DeviceRatingLevel.DeviceRatingLevel_High:
                    return LogicBlockUserSettingClient.GraphicQualityLevel.High;
            }
            return LogicBlockUserSettingClient.GraphicQualityLevel.Medium;
        }

        /// <summary>
        /// Disconnects and closes the network client, if one was created, before the base quit
        /// handling runs.
        /// </summary>
        public override void OnApplicationQuit()
        {
            if (m_networkClient != null)
            {
                Debug.Log("OnAppliactionQuit m_networkClient.Close");
                m_networkClient.Disconnect();
                m_networkClient.Close();
            }
            base.OnApplicationQuit();
        }

        /// <summary>
        /// Builds the client in three reflective steps. A ProjectXPlayerContextWrapper wraps the
        /// PlayerContext present at this moment. The static ClientFactory.CreateClient then
        /// receives the wrapper, the protobuf decoder and the DecodeMessageOnTick flag. The result
        /// is wrapped in NetWorkClient. Returns true even if the final cast yields null.
        /// </summary>
        public override bool InitGameNetworkClient()
        {
            var wrapperType = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.PlayerContext.ProjectXPlayerContextWrapper");
            var playerContextWrapper = ClassLoader.Instance.CreateInstance(wrapperType, new object[]
            {
                GameManager.Instance.PlayerContext
            });
            var clientFactoryType = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.LibClient.ClientFactory");

            var type = ClassLoader.Instance.LoadType(clientFactoryType);
            Debug.Log("InitGameNetworkClient type:" + type);
            var client = type.InvokeMember(
                "CreateClient",
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod,
                null, null, new object[]
                {
                    playerContextWrapper,
                    new Func<System.IO.Stream, Type, int, object>(DeserializeProtoBufMessage),
                    GameClientSetting.NetworkSetting.DecodeMessageOnTick
                });

            var networkClientType = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.PlayerContext.NetWorkClient");
            m_networkClient = ClassLoader.Instance.CreateInstance(networkClientType, new object[]
            {
                client
            }) as IPlayerContextNetworkClient;
            return true;
        }

        /// <summary>
        /// Creates the game's player context by type name. The `as` cast leaves m_playerContext
        /// null if the created object is not a PlayerContextBase, yet true is still returned.
        /// </summary>
        public override bool InitPlayerContext()
        {
            var playerContextType = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext");
            m_playerContext = ClassLoader.Instance.CreateInstance(playerContextType) as PlayerContextBase;
            return true;
        }
        
        /// <summary>
        /// Stops login-conflicting and common UI tasks, clears action windows, full-screen actions
        /// and the UI block, and resets the voice, chat, translation and tip state before the base
        /// cleanup runs. The string format cache is cleared last, after everything else.
        /// </summary>
        public override void Clear4Return2Login(bool isCacheDataDirty)
        {
            CommonUITaskHelper.StopConflictUITask4Login();
            CommonUITaskHelper.StopCommonUITasks4Login();
            CommonUITaskHelper.ClearUIActionWindowItem();
            CommonUITaskHelper.ClearFullScreenAction();
            CommonUITaskHelper.UnLockUIBlock();
            UIManager.Instance.StopUITask("ReloginUITask");
            PlayerVoiceHandleThread.ClearInstance();
            ChatSendHelper.ClearInstance();
            VoiceRecordHelper.ClearInstance();
            
            TranslateManager.Instance.Clear4Return2Login();
            TipWindowUITask.ClearMsg();
            TipWindowExUITask.ClearMsg();
            base.Clear4Return2Login(isCacheDataDirty);
            // Only when the cached data is dirty is the static ClearDataSectionsCache on
            // ProjectXPlayerContext invoked through reflection. It runs after the base cleanup.
            if (isCacheDataDirty)
            {
                var projectXPlayerContextType = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext");
                var wrapperTypeProjectXPlayerContextType = ClassLoader.Instance.LoadType(projectXPlayerContextType);
                wrapperTypeProjectXPlayerContextType.InvokeMember(
                    "ClearDataSectionsCache",
                    System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod,
                    null,
                    null,
                    null);
            }
            Runtime.UI.StringFormatUtil.ClearCache();
        }

        /// <summary>
        /// Maps each config sheet name to its file path for the audio manager. If two entries share
        /// a sheet name, the later one overwrites the earlier.
        /// </summary>
        protected override Dictionary<string, string> GetAudioManagerInitConfigData()
        {
            var configDataFiles = new Dictionary<string, string>();
            foreach (var info in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataSheetToFilePathMapTable())
            {
                configDataFiles[info.Value.SheetName] = info.Value.PathName;
            }
            return configDataFiles;
        }

        protected override string GetClientLogUploadUrl()
        {
            return ServerInfoTxtConfig.Instance.ClientUpLoadLogUrl;
        }

        /// <summary>
        /// Builds the server-side name for an uploaded log. Resource versions and player name
        /// default to "#" when no resource manager or ProjectXPlayerContext exists, and the fifth
        /// field is always "#".
        /// </summary>
        protected override string GetUploadFileServerSaveName(string srcFileName)
        {
            const string unknown = "#";
            var platform = Application.platform;
            var version = Application.version;
            var resourceVersion = unknown;
            var basicResourceVersion = unknown;
            if (m_resourceManager != null)
            {
                basicResourceVersion = m_resourceManager.GetBundleDataBasicVersion().ToString();
                resourceVersion = m_resourceManager.GetBundleDataVersion().ToString();
            }
            var playerName = unknown;
            if (m_playerContext is ProjectXPlayerContext)
            {
                playerName = (m_playerContext as ProjectXPlayerContext).m_playerName;
            }
            return HttpUtil.GetUploadFileServerSaveName(platform, version, basicResourceVersion, resourceVersion, unknown, playerName, srcFileName);
        }

        /// <summary>
        /// Publishes the string table and config loader to ConfigDataHelper, then creates the GDB
        /// loader by reflection. If that fails it returns false and onEnd is never called.
        /// Otherwise onEnd is reported from the loader's async callback, while properties
        /// calculation is set up right away without waiting for that callback.
        /// </summary>
        protected override bool OnLoadConfigDataEnd(Action<bool> onEnd)
        {
            ConfigDataHelper.StringTableProvider = EllaLio.ZendaNex.Runtime.GameManager.Instance.StringTableManager as IStringTableProvider;
            ConfigDataHelper.ConfigDataLoader = EllaLio.ZendaNex.Runtime.GameManager.Instance.ConfigDataLoader as IConfigDataLoader;
            var gdbDataLoaderType = new TypeDNName("Assembly-CSharp@EllaLio.ConfigData.ClientGDBDataLoader");
            var gdbDataLoader = ClassLoader.CreateClassLoader().CreateInstance(gdbDataLoaderType) as ClientConfigDataLoaderBase;
            if (gdbDataLoader == null)
            {
                Debug.LogError("StartLoadConfigData fail can not CreateInstance for m_gdbDataLoader");
                return false;
            }
            ConfigDataHelper.GDBDataLoader = gdbDataLoader as ClientGDBDataLoader;
            int taskId;
            gdbDataLoader.StartInitializeFromAsset(
                (bool llret) =>
                {
                    if (!llret)
                    {
                        Debug.LogError("StartLoadConfigData fail m_gdbDataLoader.StartInitializeFromAsset fail");
                        onEnd(false);
                        return;
                    }
                    // The loader is registered as a game manager parameter only after its asset
                    // initialization succeeds.
                    GameManager.Instance.SetGameManagerParam("ClientGDBDataLoader", gdbDataLoader);
                    onEnd(true);
                },
                out taskId);

            InitPropertiesCalculater();
            return true;
        }

        /// <summary>
        /// Gathers every properties entry and every guild properties entry from the client config
        /// loader and passes each list, with the value 5, to the static setup of its
        /// PropertiesCalculater type. It assumes ConfigDataLoader is a ClientConfigDataLoader.
        /// </summary>
        void InitPropertiesCalculater()
        {
            var configDataLoader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
            var propertiesList = new List<ConfigDataPropertiesInfo>();
            foreach (var pair in configDataLoader.GetAllConfigDataPropertiesInfo())
            {
                propertiesList.Add(pair.Value);
            }
            PropertiesCalculater<ConfigDataPropertiesInfo>.StaticInitlize(propertiesList, 5);

            var guildPropertiesList = new List<ConfigDataGuildPropertiesInfo>();
            foreach(var pair in configDataLoader.GetAllConfigDataGuildPropertiesInfo())
            {
                guildPropertiesList.Add(pair.Value);
            }
            PropertiesCalculater<ConfigDataGuildPropertiesInfo>.StaticInitlize(guildPropertiesList, 5);
        }

        /// <summary>
        /// Decoder handed to the network client. When the package type is known, that type is
        /// deserialized with extension info looked up by its full name. Otherwise
        /// ProtoBuf.DummyType is used and the extension info is looked up by message id.
        /// </summary>
        object DeserializeProtoBufMessage(System.IO.Stream stream, Type packageType, int msgId)
        {
            if (packageType != null)
            {
                return
                RuntimeTypeModel.Default
                    .Deserialize(
                    stream,
                    null,
                    packageType,
                    ProtobufExensionHelper.Handler.GetExtTypeInfo(packageType.FullName));
            }
            else
            {
                return
                RuntimeTypeModel.Default
                    .Deserialize(
                    stream,
                    null,
                    typeof(ProtoBuf.DummyType),
                    ProtobufExensionHelper.Handler.GetExtTypeInfo(msgId));
            }
        }

        /// <summary>
        /// Flushes data sections when a player context exists; it relies on that context being a
        /// ProjectXPlayerContext.
        /// </summary>
        protected override void SaveDataSection()
        {
            if (PlayerContext != null)
            {
                (PlayerContext as ProjectXPlayerContext).FlushDataSections();
            }
        }

        /// <summary>
        /// Lighter than Clear4Return2Login: it stops SolarSystemTask and the UI task groups 4, 5
        /// and 6, plus the common login UI and voice and chat state. It leaves out the base cleanup
        /// and the translation, tip and cache clearing.
        /// </summary>
        public override void Clear4Relogin()
        {
            Debug.Log("ProjectXGameManager -- Clear4Relogin");
            TaskManager.Instance.StopTaskWithTaskName("SolarSystemTask");
            UIManager.Instance.StopUITaskByGroup(4);
            UIManager.Instance.StopUITaskByGroup(5);
            UIManager.Instance.StopUITaskByGroup(6);
            CommonUITaskHelper.StopConflictUITask4Login();
            CommonUITaskHelper.StopCommonUITasks4Login();
            CommonUITaskHelper.ClearUIActionWindowItem();
            CommonUITaskHelper.ClearFullScreenAction();
            CommonUITaskHelper.UnLockUIBlock();
            PlayerVoiceHandleThread.ClearInstance();
            ChatSendHelper.ClearInstance();
            VoiceRecordHelper.ClearInstance();
        }

        /// <summary>
        /// Creates an InvalidCharacterFilterBase instance once the dynamic assemblies are loaded
        /// and discards the result. onEnd is reported as true regardless of ret.
        /// </summary>
        protected override void OnLoadDynamicAssemblysCompleted(bool ret, Action<bool> onEnd)
        {
            var invalidCharacterFilterBaseType = 
                new TypeDNName("Assembly-CSharp@EllaLio.InvalidCharacterFilter.InvalidCharacterFilterBase");
            var dummy = ClassLoader.Instance.CreateInstance(invalidCharacterFilterBaseType);
            if (onEnd != null)
            {
                onEnd(true);
            }
        }

        /// <summary>
        /// After the base exception handling, marks the data sections dirty so the flag persists in
        /// PlayerPrefs.
        /// </summary>
        protected override void OnGameManagerException()
        {
            base.OnGameManagerException();
            SetDataSectionDirty();
        }

        /// <summary>
        /// Sets the DataSectionDirty flag to 1, skipping the write and the Save when it is already
        /// 1.
        /// </summary>
        protected void SetDataSectionDirty()
        {
            if ( UnityEngine.PlayerPrefs.HasKey("DataSectionDirty") 
              && UnityEngine.PlayerPrefs.GetInt("DataSectionDirty") == 1)
            {
                return;
            }
            UnityEngine.PlayerPrefs.SetInt("DataSectionDirty", 1);
            UnityEngine.PlayerPrefs.Save();
        }

        /// <summary>
        /// Schedules and fires the periodic URL download. Example: on a first tick at time T the
        /// deadline becomes T+600s; a tick at T+601s resets it to MinValue and starts the download
        /// coroutine. The following tick then schedules the next download 600 seconds after itself.
        /// Downloads are not awaited, so a slow one can overlap the next.
        /// </summary>
        protected void TickDownloadAssetBundleUpdateServerUrl()
        {
            if (m_downLoadAssetBundleUpdateServerUrlOutTime == DateTime.MinValue)
            {
                m_downLoadAssetBundleUpdateServerUrlOutTime = Timer.m_currTime.AddSeconds(DownLoadAssetBundleUpdateServerUrlDelayTime);
            }
            if (Timer.m_currTime > m_downLoadAssetBundleUpdateServerUrlOutTime)
            {
                Debug.Log("ProjectXGameManager:TickDownloadAssetBundleUpdateServerUrl start download");
                m_downLoadAssetBundleUpdateServerUrlOutTime = DateTime.MinValue;
                m_corutineHelper
                    .StartCorutine(
                    HttpDownloadHelper.DownloadAssetBundleUpdateServerUrl(OnDownloadAssetBundleUpdateServer));
            }
        }

        /// <summary>
        /// On success the downloaded URL becomes the resource manager's bundle download URL; on
        /// failure it is only logged, and the current URL stays in use.
        /// </summary>
        protected void OnDownloadAssetBundleUpdateServer(bool ret, string url)
        {
            if (ret == true)
            {
                Debug.Log(string.Format(
                    "ProjectXGameManager:OnDownloadAssetBundleUpdateServer success, url:{0}",
                    url));
                ResourceManager.Instance.SetDownloadBundleUrl(url);
            }
            else
            {
                Debug.Log(string.Format(
                    "ProjectXGameManager:OnDownloadAssetBundleUpdateServer failed to download from {0}",
                    url));
            }
        }

        /// <summary>
        /// Handler for the static overflow event: opens a tip window showing the clicked text.
        /// </summary>
        protected void OnOverflowTextClick(Text srcText)
        {
            Runtime.UI.OverflowTextTipUITask.ShowOverflowTextTipWindow(srcText);
        }

        /// <summary>
        /// True only while the state is exactly InitGraphSettingEnd; every other state returns
        /// false.
        /// </summary>
        public bool IsReady()
        {
            return this.m_state == GameManager.GMState.InitGraphSettingEnd;
        }
    }
}
