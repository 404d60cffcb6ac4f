using System;

namespace EllaLio.ZendaNex.Runtime
{
    /// <summary>
    /// The client's settings. GameManager reads them at start from the JSON file
    /// StreamingAssets/GameClientSetting.json (field names as below, sections as objects); a
    /// field the file leaves out keeps the default written here.
    /// </summary>
    [Serializable]
    public class GameClientSetting
    {
        public const string SettingFileName = "GameClientSetting.json";

        public AudioSettingDesc AudioSetting = new AudioSettingDesc();
        public LoginSettingDesc LoginSetting = new LoginSettingDesc();
        public NetworkSettingDesc NetworkSetting = new NetworkSettingDesc();
        public StringTableSettingDesc StringTableSetting = new StringTableSettingDesc();
        public HotfixSettingsDesc HotfixSettings = new HotfixSettingsDesc();
        public ResourcesSettingDesc ResourcesSetting = new ResourcesSettingDesc();
        public ConfigDataSettingDesc ConfigDataSetting = new ConfigDataSettingDesc();
        public DynamicAssemblySettingDesc DynamicAssemblySetting = new DynamicAssemblySettingDesc();
        public PublishSettingDesc m_publishSetting = new PublishSettingDesc();

        [Serializable]
        public class AudioSettingDesc
        {
            public bool EnableCRI;
            public string CRIVideoAssetPathRoot = "Video";
            public string CRIVideoAssetPathRootForEditor = "Assets/StreamingAssets/Video";
        }

        [Serializable]
        public class LoginSettingDesc
        {
            // With the SDK the login goes through the platform; without it the account and the
            // server below are used.
            public bool LoginUseSDK;
            public string LoginAccount = "player";
            public string GameServerAddress = "127.0.0.1";
            public int GameServerPort = 9001;
            // The UI task that GameEntryUITaskBase starts when the game is ready.
            public string LoginUITaskName = "LoginUITask";
            // Registers the game's UI tasks with the UIManager when it is made (before the login).
            public string UITaskRegisterTypeDNName = "Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ProjectXUITaskRegister";
        }

        [Serializable]
        public class NetworkSettingDesc
        {
            // Received messages are decoded on the game's tick rather than on the receiving thread.
            public bool DecodeMessageOnTick = true;
            // The hosts NetWorkCheckUITask.CheckNetwork looks up to see that the network is up;
            // one of them resolving is enough.
            public string[] NetworkCheckHosts = { "www.baidu.com", "www.qq.com", "www.taobao.com", "www.google.com", "www.facebook.com" };
        }

        [Serializable]
        public class StringTableSettingDesc
        {
            public string LocalizationDefault = "CN";
            // The game's string table manager (a StringTableManagerBase).
            public string StringTableManagerTypeDNName = "Assembly-CSharp@EllaLio.ConfigData.StringTableManager";
        }

        [Serializable]
        public class HotfixSettingsDesc
        {
            public bool EnableHotfix;
            public string HotfixManagerTypeDNName = "Assembly-CSharp@EllaLio.ZendaNex.Runtime.Hotfix.HotfixManager";
            public string HotfixAssemblyName = "HotfixProject";
            public string HotfixAssemblyAssetRoot = "Assets/GameProject/RuntimeAssets/Hotfix";
        }

        [Serializable]
        public class ResourcesSettingDesc
        {
            public bool DisableAssetBundleDownload = true;
            public bool SkipAssetBundlePreUpdateing = true;
            public string AssetBundleDownloadUrlRoot = string.Empty;
            // Folder (under the persistent data path) that files saved from bundles go to.
            public string ResaveFileDestDir = "ResaveFiles";
            // Folder, relative to StreamingAssets (and to the persistent data path for updated
            // files), under which the run's asset files stand by their asset path
            // ("Assets/GameProject/..."); empty: StreamingAssets itself.
            public string AssetFileRoot = string.Empty;
            // The folders that ResourceManager.LoadResource looks in, as Resources.Load would.
            public string[] ResourcesFolders = new string[] { "Assets/GameProject/Resources" };
        }

        [Serializable]
        public class ConfigDataSettingDesc
        {
            public string ConfigDataAssetTargetPath = "Assets/GameProject/RuntimeAssets/ConfigData_ABS";
            // The loader GameManager makes for the game's tables.
            public string ConfigDataLoaderTypeDNName = "Assembly-CSharp@EllaLio.ConfigData.ClientConfigDataLoader";

            public string GetConfigDataAssetTargetPath()
            {
                return ConfigDataAssetTargetPath;
            }
        }

        [Serializable]
        public class DynamicAssemblySettingDesc
        {
            // Assemblies loaded at start beside the game's own, by name.
            public string[] DynamicAssemblyNames = new string[0];
        }

        [Serializable]
        public class PublishSettingDesc
        {
            public bool EnableAndroidObb;
        }
    }
}
