/*
 * Keeps the client's user settings in one LogicBlockUserSetting object, loads it from a binary
 * cache file in a folder given at initialization, and writes it back on request. Initialize stores
 * the folder and then loads the cache. Setters only change the in-memory object, so
 * FlushUserSettings must be called for changes to reach disk. Most setters compare the new value
 * with the current one and raise their event only on a real change. Reading the cache goes through
 * a nested binder that limits which types the stream may name.
 */
using EllaLio.ConfigData;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockUserSettingClient
    {
        #region EventHandler

        /// <summary>
        /// Raised with the new value, and only when SetMusicState actually changes the stored
        /// state.
        /// </summary>
        public event Action<bool> EventOnMusicStateChanged;

        public event Action<bool> EventOnSoundEffectStateChanged;

        public event Action<bool> EventOnFrameRateLimitChanged;

        public event Action<bool> EventOnShadowDisplayStateChanged;

        public event Action<bool> EventOnShipDisplayStateChanged;

        /// <summary>
        /// Raised by SetSpecialEffectState, with the new value, only on a real change.
        /// </summary>
        public event Action<bool> EventOnSpaceEffectStateChanged;
        
        public event Action<bool> EventOnDamageTextDisplayStateChanged;

        /// <summary>
        /// Carries no value, so listeners read the new level through GetGraphicQualityLevel.
        /// </summary>
        public event Action EventOnGraphicQualityLevelChanged;
        #endregion
        /// <summary>
        /// Folder of the cache file. It stays empty until Initialize, so before that the cache path
        /// is "/UserSettingData.dat".
        /// </summary>
        protected string m_filePath;
        /// <summary>
        /// The whole settings object. A successful cache load replaces it rather than merging into
        /// it.
        /// </summary>
        protected LogicBlockUserSetting m_userSetting;
        #region Client ClSetting

        public enum FrameRateLevel
        {
            Low,
            High
        }

        /// <summary>
        /// Frame rates returned by GetFrameRateByLevel for the two FrameRateLevel values.
        /// </summary>
        const int LowFrameRate = 30;
        const int HighFrameRate = 60;

        public enum GraphicQualityLevel
        {
            None,
            Low,
            Medium,
            High,
        }
        #endregion
        /// <summary>
        /// Starts from the defaults of a new LogicBlockUserSetting, so getters work before
        /// Initialize and when no cache file exists.
        /// </summary>
        public LogicBlockUserSettingClient()
        {
            m_filePath = string.Empty;
            m_userSetting = new LogicBlockUserSetting();
        }

        /// <summary>
        /// lbPlayerCtx is not used here. The path must be stored before loading because the cache
        /// file name is built from it.
        /// </summary>
        public void Initialize(ILBPlayerContext lbPlayerCtx, string filePath)
        {
            m_filePath = filePath;

            InitUserSettings();
        }

        /// <summary>
        /// Resets only the in-memory settings. The cache file keeps the old values until the next
        /// FlushUserSettings.
        /// </summary>
        public void Clear()
        {
            m_userSetting.Reset();
        }

        /// <summary>
        /// When the cache file does not exist, the current in-memory settings are left as they are.
        /// </summary>
        public void InitUserSettings()
        {
            var cacheFilePath = GetUserSettingCacheFileName();

            // init from cache file first
            var cacheInfo = new FileInfo(cacheFilePath);
            if (cacheInfo.Exists)
            {
                using (FileStream fs = File.OpenRead(cacheFilePath))
                {
                    try
                    {
                        BinaryFormatter deSerializer = new BinaryFormatter();
                        deSerializer.Binder = new UserSettingBinder();
                        // "as" yields null when the stream holds some other type, and then the
                        // current settings are kept.
                        var loadedData = deSerializer.Deserialize(fs) as LogicBlockUserSetting;
                        if (loadedData != null)
                        {
                            m_userSetting = loadedData;
                        }
                    }
                    catch (System.Exception)
                    {
                        // On any read or binder failure the stream is closed first so the file can
                        // be deleted. The in-memory settings stay unchanged, and a later flush
                        // writes a new file.
                        fs.Close();
                        File.Delete(cacheFilePath);
                    }
                    finally
                    {
                        fs.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Serializes the whole settings object into memory first, then writes it in one call that
        /// replaces any existing file.
        /// </summary>
        public void FlushUserSettings()
        {
            // serialize
            MemoryStream ms = new MemoryStream();
            BinaryFormatter serializer = new BinaryFormatter();
            serializer.Serialize(ms, m_userSetting);

            var cacheFilePath = GetUserSettingCacheFileName();

            var cacheInfo = new FileInfo(cacheFilePath);
            // Creates a missing folder, because WriteAllBytes does not create directories.
            if (cacheInfo.Directory != null)
            {
                if (!cacheInfo.Directory.Exists)
                {
                    cacheInfo.Directory.Create();
                }
            }

            try
            {
                // Write errors are swallowed. The caller gets no signal, and the settings then
                // exist only in memory.
                File.WriteAllBytes(cacheFilePath, ms.ToArray());
            }
            catch (System.Exception)
            {
            }
        }

        private string GetUserSettingCacheFileName()
        {
            // Example: a folder of "C:/Save" gives "C:/Save/UserSettingData.dat".
            return string.Format("{0}/UserSettingData.dat", m_filePath);
        }

        // only lets the setting types and plain data types be read back from the cache file
        private sealed class UserSettingBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Resolves the type from the names in the stream. An unresolved or rejected type
                // throws SerializationException, which InitUserSettings catches before deleting
                // the file.
                var type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
                if (type == null || !IsAllowedType(type))
                {
                    throw new SerializationException(string.Format("Type not allowed: {0}", typeName));
                }
                return type;
            }

            /// <summary>
            /// Checks run in order: arrays by their element type (int[][] reduces to int), then
            /// delegates are refused, then enums, primitives and string are accepted from any
            /// assembly.
            /// </summary>
            private static bool IsAllowedType(Type type)
            {
                if (type.IsArray)
                {
                    return IsAllowedType(type.GetElementType());
                }
                if (typeof(Delegate).IsAssignableFrom(type))
                {
                    return false;
                }
                if (type.IsEnum || type.IsPrimitive || type == typeof(string))
                {
                    return true;
                }
                // Any non-delegate type from the assembly of LogicBlockUserSetting or of
                // LanguageType is accepted.
                if (type.Assembly == typeof(LogicBlockUserSetting).Assembly
                    || type.Assembly == typeof(LanguageType).Assembly)
                {
                    return true;
                }
                if (type.Assembly == typeof(object).Assembly)
                {
                    // From the core library only value types and types in
                    // System.Collections.Generic pass. For example, DateTime and List`1 pass,
                    // while System.Object is refused.
                    return type.IsValueType || type.Namespace == "System.Collections.Generic";
                }
                return false;
            }
        }
        
        #region CommonSetting
        
        /// <summary>
        /// Stored directly, with no change check and no event.
        /// </summary>
        public void SetTroopInvitePromptState(bool state)
        {
            m_userSetting.m_commonSetting.TroopInvitePromptState = state;
        }

        public bool GetTroopInvitePromptState()
        {
            return m_userSetting.m_commonSetting.TroopInvitePromptState;
        }

        /// <summary>
        /// The change goes through the common setting's own SetMusicState, and the event fires
        /// after it. Setting the same value again does nothing.
        /// </summary>
        public void SetMusicState(bool state)
        {
            if (m_userSetting.m_commonSetting.MusicState != state)
            {
                m_userSetting.m_commonSetting.SetMusicState(state);
                if (EventOnMusicStateChanged != null)
                {
                    EventOnMusicStateChanged(state);
                }
            }
        }

        public bool GetMusicState()
        {
            return m_userSetting.m_commonSetting.MusicState;
        }

        public void SetSoundEffectState(bool state)
        {
            if (m_userSetting.m_commonSetting.SoundEffectState != state)
            {
                m_userSetting.m_commonSetting.SetSoundEffectState(state);
                if (EventOnSoundEffectStateChanged != null)
                {
                    EventOnSoundEffectStateChanged(state);
                }
            }
        }
        public bool GetSoundEffectState()
        {
            return m_userSetting.m_commonSetting.SoundEffectState;
        }

        /// <summary>
        /// Stored directly, with no change check and no event, like the other prompt states.
        /// </summary>
        public void SetIllegalRangeAttackPromptState(bool state)
        {
            m_userSetting.m_commonSetting.IllegalRangeAttackPromptState = state;
        }

        public bool GetIllegalRangeAttackPromptState()
        {
            return m_userSetting.m_commonSetting.IllegalRangeAttackPromptState;
        }

        public void SetIllegalAttackPromptState(bool state)
        {
            m_userSetting.m_commonSetting.IllegalAttackPromptState = state;
        }
        public bool GetIllegalAttackPromptState()
        {
            return m_userSetting.m_commonSetting.IllegalAttackPromptState;
        }

        /// <summary>
        /// Goes through the common setting's SetLanguageCode, with no change check and no event.
        /// </summary>
        public void SetLanguageCodeId(LanguageType languageType)
        {
            m_userSetting.m_commonSetting.SetLanguageCode(languageType);
        }

        public LanguageType GetLanguageCodeId()
        {
            return m_userSetting.m_commonSetting.LanguageCode;
        }
        #endregion
        #region DisplaySetting
        /// <summary>
        /// True is written to LowFrameRateLimit, so a true state means the low frame rate limit is
        /// on.
        /// </summary>
        public void SetFrameRateLimitState(bool state)
        {
            if(GetFrameRateLimitState() != state)
            {
                m_userSetting.m_displaySetting.LowFrameRateLimit = state;

                if(EventOnFrameRateLimitChanged != null)
                {
                    EventOnFrameRateLimitChanged(state);
                }
            }
        }
        
        public bool GetFrameRateLimitState()
        {
            return m_userSetting.m_displaySetting.LowFrameRateLimit;
        }

        /// <summary>
        /// Same pattern as the other display setters: compare, write, then notify only on a change.
        /// </summary>
        public void SetShipDisplayState(bool state)
        {
            if (GetShipDisplayState() != state)
            {
                m_userSetting.m_displaySetting.ShipDisplayState = state;
                if (EventOnShipDisplayStateChanged != null)
                {
                    EventOnShipDisplayStateChanged(state);
                }
            }
        }

        public bool GetShipDisplayState()
        {
            return m_userSetting.m_displaySetting.ShipDisplayState;
        }

        public void SetSpecialEffectState(bool state)
        {
            if(GetSpecialEffectState() != state)
            {
                m_userSetting.m_displaySetting.SpecialEffectState = state;
                if(EventOnSpaceEffectStateChanged != null)
                {
                    EventOnSpaceEffectStateChanged(state);
                }
            }
        }

        public bool GetSpecialEffectState()
        {
            return m_userSetting.m_displaySetting.SpecialEffectState;
        }

        public void SetShadowDisplayState(bool state)
        {
            if(GetShadowDisplayState() != state)
            {
                m_userSetting.m_displaySetting.ShadowDisplayState = state;
                if(EventOnShadowDisplayStateChanged != null)
                {
                    EventOnShadowDisplayStateChanged(state);
                }
            }
        }

        public bool GetShadowDisplayState()
        {
            return m_userSetting.m_displaySetting.ShadowDisplayState;
        }

        public void SetDamageTextDisplayState(bool state)
        {
            if(GetDamageTextDisplayState() != state)
            {
                m_userSetting.m_displaySetting.DamageTextDisplayState = state;
                if(EventOnDamageTextDisplayStateChanged != null)
                {
                    EventOnDamageTextDisplayStateChanged(state);
                }
            }
        }

        public bool GetDamageTextDisplayState()
        {
            return m_userSetting.m_displaySetting.DamageTextDisplayState;
        }

        /// <summary>
        /// Notifies without an argument after storing the new level. Setting the current level
        /// again does nothing.
        /// </summary>
        public void SetGraphicQualityLevel(GraphicQualityLevel level)
        {
            if(GetGraphicQualityLevel() != level)
            {
                m_userSetting.m_displaySetting.GraphicQualityLevel = level;
                if(EventOnGraphicQualityLevelChanged != null)
                {
                    EventOnGraphicQualityLevelChanged();
                }
            }
        }

        public GraphicQualityLevel GetGraphicQualityLevel()
        {
            return m_userSetting.m_displaySetting.GraphicQualityLevel;
        }

        /// <summary>
        /// Low gives 30 and High gives 60. Any other value, such as an out-of-range cast integer,
        /// gives 0.
        /// </summary>
        public static int GetFrameRateByLevel(FrameRateLevel level)
        {
            switch (level)
            {
                case FrameRateLevel.Low:
                    return LowFrameRate;
                case FrameRateLevel.High:
                    return HighFrameRate;
                default:
                    return 0;
            }
        }

        #endregion
    }
}
