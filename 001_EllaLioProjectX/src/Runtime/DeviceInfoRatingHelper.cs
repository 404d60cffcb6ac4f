using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime
{
    /// <summary>
    /// Every member is static; the class is never instantiated for its rating.
    /// </summary>
    public class DeviceInfoRatingHelper
    {
        #region Configs
        //Processor frequency 
        //Low - when the frequency < 1800MHZ
        //Medium - when the frequency between 1800MHZ and 2000MHZ
        //High - when the frequency > 2000MHZ
        private const float ProcessorFrequencyLowAndroid = 1800f;
        private const float ProcessorFrequencyMediumAndroid = 2000f;

        //Processor Core count
        //Low - when the count of cores < 4
        //Medium - when the count of cores between 4 and 6
        //High - when the count of cores > 6
        private const float ProcessorCountLowAndroid = 4f;
        private const float ProcessorCountMediumAndroid = 6f;

        //Ram
        //Low - when memory capacity < 3G
        //Medium - when the memory between 3G and 6G
        //High - when the memory > 6G
        private const float SystemMemorySizeLowAndroid = 3000f;
        private const float SystemMemorySizeMediumAndroid = 6000f;

        //for ios memory, devices below this size are rated low
        private const float SystemMemorySizeLowIOS = 1200f;

        #endregion

        //Execute for return the rating level
        public static DeviceRatingLevel GetCurrSystemInfoRatingLevel()
        {
            Debug.Log(string.Format("SystemInfo graphicsDeviceName: {0}; graphicsDeviceVendor {1}; gMemory:{2}; graphicsDeviceVersion:{3}",
                SystemInfo.graphicsDeviceName, SystemInfo.graphicsDeviceVendor, SystemInfo.graphicsMemorySize, SystemInfo.graphicsDeviceVersion));

            //run in editor always represent highest spec
            if (Application.isEditor)
                return DeviceRatingLevel.DeviceRatingLevel_Perfect;

            //execute according to different platform
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return GetCurrSystemInfoRatingLevel4Android();
                case RuntimePlatform.OSXPlayer:
                case RuntimePlatform.IPhonePlayer:
                    return GetCurrSystemInfoRatingLevel4Ios();
                case RuntimePlatform.WindowsPlayer:
                    return DeviceRatingLevel.DeviceRatingLevel_Perfect;

                // Platforms not listed here get Medium without any hardware check.
                default:
                    return DeviceRatingLevel.DeviceRatingLevel_Medium;
            }
        }

        //Execute for return whether the device memory is low
        public static bool IsLowMemory()
        {
            // The Android memory limit is applied here too, so Android devices under 3000 MB count
            // as low memory. Platforms not listed never do.
            int systemMemorySize = SystemInfo.systemMemorySize;
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return systemMemorySize < SystemMemorySizeLowAndroid;
                case RuntimePlatform.IPhonePlayer:
                case RuntimePlatform.OSXPlayer:
                    return systemMemorySize < SystemMemorySizeLowIOS;
                default:
                    return false;
            }
        }

        //Android take GraphicsDevice name Heavy weight for rating 
        //GraphicsDevice + SystemMemorySize, otherwise SystemMemorySize -> CPU
        private static DeviceRatingLevel GetCurrSystemInfoRatingLevel4Android()
        {
            try
            {
                string gpuDeviceName = SystemInfo.graphicsDeviceName;
                Dictionary<int, ConfigDataDeviceSystemInfo> gpuMachingMaps = ConfigDataLoader.GetAllConfigDataDeviceSystemInfo();
                foreach (var machingItem in gpuMachingMaps)
                {
                    // The first config entry whose pattern matches wins, so entries with
                    // overlapping patterns depend on dictionary enumeration order. A null device
                    // name or pattern throws and lands in the catch below.
                    if (Regex.IsMatch(gpuDeviceName, machingItem.Value.GpuNameMatchStr))
                    {
                        Debug.LogError(string.Format("GetCurrSystemInfoRatingLevel4Android gpuDeviceName: {0}  matched {1}, level {2}",
                            gpuDeviceName, machingItem.Value.GpuNameMatchStr, machingItem.Value.DeviceRatingLevel));
                        DeviceRatingLevel level = GetLevelByMemory(SystemInfo.systemMemorySize); //Android mobile had memory less then 3GB for users
                        // Taking the lower of the memory level and the configured GPU level means
                        // a strong GPU never lifts a device past what its memory allows; this
                        // relies on the enum's integer values rising with capability.
                        return (DeviceRatingLevel)System.Math.Min((int)level, machingItem.Value.DeviceRatingLevel); //the min value will be the performance
                    }
                }
                Debug.LogError(string.Format("GetCurrSystemInfoRatingLevel4Android gpuDeviceName: {0} not matched",
                    gpuDeviceName));
                // With no GPU match, the rating falls back to memory, core count and frequency,
                // the weakest of the three.
                return CalcSystemInfoRatingLevel();
            }
            catch
            {
                // Any failure while loading config or matching a pattern rates the device Medium
                // rather than letting the exception escape.
                return DeviceRatingLevel.DeviceRatingLevel_Medium;
            }
        }

        private static DeviceRatingLevel GetLevelByMemory(int memorySize)
        {
            // Values exactly at 3000 or 6000 MB fall into Medium; only strictly below 3000 is Low
            // and only strictly above 6000 is High.
            if (memorySize < SystemMemorySizeLowAndroid)
                return DeviceRatingLevel.DeviceRatingLevel_Low;
            else if (memorySize > SystemMemorySizeMediumAndroid)
                return DeviceRatingLevel.DeviceRatingLevel_High;
            return DeviceRatingLevel.DeviceRatingLevel_Medium;
        }

        private static DeviceRatingLevel GetLevelProcessorCount(int processorCount)
        {
            // With the limits at 4 and 6, counts of 4, 5 and 6 are Medium, 3 or fewer are Low and
            // 7 or more are High.
            if (processorCount < ProcessorCountLowAndroid)
                return DeviceRatingLevel.DeviceRatingLevel_Low;
            else if (processorCount > ProcessorCountMediumAndroid)
                return DeviceRatingLevel.DeviceRatingLevel_High;
            return DeviceRatingLevel.DeviceRatingLevel_Medium;
        }

        private static DeviceRatingLevel GetLevelProcessorFrequency(int processorFrequency)
        {
            // A frequency of exactly 1800 or 2000 MHz counts as Medium. If the platform reports 0,
            // the result is Low.
            if (processorFrequency < ProcessorFrequencyLowAndroid)
                return DeviceRatingLevel.DeviceRatingLevel_Low;
            else if (processorFrequency > ProcessorFrequencyMediumAndroid)
                return DeviceRatingLevel.DeviceRatingLevel_High;
            return DeviceRatingLevel.DeviceRatingLevel_Medium;
        }

        //IOS take SystemMemorySize for rating
        private static DeviceRatingLevel GetCurrSystemInfoRatingLevel4Ios()
        {
            int systemMemorySize = SystemInfo.systemMemorySize;
            // iOS and macOS players can only rate Low or Medium, and never High or Perfect.
            if (systemMemorySize < SystemMemorySizeLowIOS)
                return DeviceRatingLevel.DeviceRatingLevel_Low;
            return DeviceRatingLevel.DeviceRatingLevel_Medium;
        }

        //SystemMemorySize -> processorCount -> processorFrequency
        private static DeviceRatingLevel CalcSystemInfoRatingLevel()
        {
            DeviceRatingLevel level1 = GetLevelByMemory(SystemInfo.systemMemorySize);
            DeviceRatingLevel level2 = GetLevelProcessorCount(SystemInfo.processorCount);
            DeviceRatingLevel level3 = GetLevelProcessorFrequency(SystemInfo.processorFrequency);
            // The weakest of the three factors decides. For example, 8000 MB (High), 8 cores
            // (High) and 1700 MHz (Low) give Low.
            return (DeviceRatingLevel)System.Math.Min(System.Math.Min((int)level1, (int)level2), (int)level3);
        }        
    }
}
