/*
 * Applies graphics and layout settings for the running device. A requested quality tier is mapped
 * to a per-platform QualitySettings level index, and low-memory devices are forced down to the
 * lowest tier. A per-device config entry is looked up once by device model and cached in static
 * fields. The two margin methods read that entry to push a RectTransform's edges inward on listed
 * devices, and since all members are static the cache is shared by every caller.
 */
using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using UnityEngine.Rendering;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Static;

namespace EllaLio.ProjectX.Runtime
{
    public class GraphicSettingHelper
    {
        /// <summary>
        /// Level indices refer to the order of quality levels in the project's quality settings;
        /// Android and iOS both use 0, 1 and 2 for low, medium and high, and any platform other
        /// than Android, iPhone or the Windows editor gets level 0.
        /// </summary>
        private const int QualityLevelPcFantastic = 0;
        private const int QualityLevelIosLow = 0;
        private const int QualityLevelIosMedium = 1;
        private const int QualityLevelIosHigh = 2;

        private const int QualityLevelAndroidLow = 0;
        private const int QualityLevelAndroidMedium = 1;
        private const int QualityLevelAndroidHigh = 2;
        /// <summary>
        /// Cleared on the first GetConfigDataDeviceSetting call, after which m_deviceSetting is
        /// returned as it was found then, including null when nothing matched.
        /// </summary>
        private static bool m_needUpdateDeviceSetting = true;
        private static ConfigDataDeviceSetting m_deviceSetting;
        private const float MarginFixX = 88.0f;  // 边距（半）
        private const float MarginFixY = 40.0f;  // 边距（半）

        /// <summary>
        /// Steps one place up or down the project's list of quality levels through Unity's own
        /// call, independent of the tier mapping below.
        /// </summary>
        public static void ChangeQualitySettingLevel(bool isIncrease)
        {
            if (isIncrease)
            {
                QualitySettings.IncreaseLevel();
            }
            else
            {
                QualitySettings.DecreaseLevel();
            }
        }

        public static void SetShadowDistance(float distance)
        {
            QualitySettings.shadowDistance = distance;
        }

        public static void SetGraphicSettingLevel(LogicBlockUserSettingClient.GraphicQualityLevel graphicQualityLevel)
        {
            // The memory check overrides the caller's choice, so a request for High on such a
            // device still ends at level index 0 on every platform branch.
            if (DeviceInfoRatingHelper.IsLowMemory())
            {
                graphicQualityLevel = LogicBlockUserSettingClient.GraphicQualityLevel.Low;
                Debug.Log("SetGraphicSettingLevel:: DeviceInfoRatingHelper.IsLowMemory");
            }
            Debug.Log("SetGraphicSettingLevel:: lv " + graphicQualityLevel);
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        var lvl = GetQualityLevelByGraphicQualityLevel4Android(graphicQualityLevel);
                        QualitySettings.SetQualityLevel(lvl);
                        var aa = QualitySettings.GetQualityLevel();
                        Debug.LogError($"SetGraphSettingLevel lvl : {lvl}, currLevel {aa}");
                    }
                    break;
                case RuntimePlatform.IPhonePlayer:
                    QualitySettings.SetQualityLevel(GetQualityLevelByQualityLevel4Ios(graphicQualityLevel));
                    break;
                // The Windows editor reuses the Android mapping, so in-editor runs pick the same
                // level indices as an Android build.
                case RuntimePlatform.WindowsEditor:
                    {
                        var lvl = GetQualityLevelByGraphicQualityLevel4Android(graphicQualityLevel);
                        QualitySettings.SetQualityLevel(lvl);
                     
                    }
                    break;

                default:
                    QualitySettings.SetQualityLevel(QualityLevelPcFantastic);
                    break;
            }
        }

        /// <summary>
        /// Android高中低质量切换
        /// </summary>
        /// <param name="graphicQualityLevel"></param>
        /// <returns></returns>
        private static int GetQualityLevelByGraphicQualityLevel4Android(
            LogicBlockUserSettingClient.GraphicQualityLevel graphicQualityLevel)
        {
            switch (graphicQualityLevel)
            {
                case LogicBlockUserSettingClient.GraphicQualityLevel.Low:
                    return QualityLevelAndroidLow;
                case LogicBlockUserSettingClient.GraphicQualityLevel.Medium:
                    return QualityLevelAndroidMedium;
                case LogicBlockUserSettingClient.GraphicQualityLevel.High:
                    return QualityLevelAndroidHigh;
                // Any other enum value falls back to medium, level 1.
                default:
                    return QualityLevelAndroidMedium;
            }
        }

        /// <summary>
        /// IOS高中低质量切换
        /// </summary>
        /// <param name="graphicQualityLevel"></param>
        /// <returns></returns>
        private static int GetQualityLevelByQualityLevel4Ios(
            LogicBlockUserSettingClient.GraphicQualityLevel graphicQualityLevel)
        {
            switch (graphicQualityLevel)
            {
                case LogicBlockUserSettingClient.GraphicQualityLevel.Low:
                    return QualityLevelIosLow;
                case LogicBlockUserSettingClient.GraphicQualityLevel.Medium:
                    return QualityLevelIosMedium;
                case LogicBlockUserSettingClient.GraphicQualityLevel.High:
                    return QualityLevelIosHigh;
                default:
                    return QualityLevelIosMedium;
            }
        }

        /// <summary>
        /// 机型特例配置
        /// </summary>
        /// <returns></returns>
        public static  ConfigDataDeviceSetting GetConfigDataDeviceSetting()
        {
            // The scan runs once; the flag is cleared before the loader check, so if no loader is
            // available on that first call, null is kept and returned on every later call.
            if (m_needUpdateDeviceSetting)
            {
                m_needUpdateDeviceSetting = false;
                var configDataLoader = GameManager.Instance.ConfigDataLoader as IConfigDataLoader;
                var deviceModel = SystemInfo.deviceModel.ToLower();
                if (configDataLoader != null)
                {
                    foreach (var pair in configDataLoader.GetAllConfigDataDeviceSetting())
                    {
                        var deviceSetting = pair.Value;
                        // Matching is a case-insensitive substring test of the entry's model
                        // within the device model, e.g. device "SM-G9910" matches entry "sm-g99";
                        // the first match in the loader's enumeration order wins.
                        if (deviceModel.Contains(deviceSetting.DeviceModel.ToLower()))
                        {
                            m_deviceSetting = deviceSetting;
                            break;
                        }
                    }
                }
            }

            return m_deviceSetting;
        }

        /// <summary>
        /// 左右边距
        /// </summary>
        /// <param name="rt"></param>
        /// <returns></returns>
        public static  bool MarginAdjustHorizontal(RectTransform rt)
        {
            if (rt == null)
            {
                return false;
            }

            var setting = GetConfigDataDeviceSetting();
            if (setting == null)
            {
                return false;
            }

            // Returns false and leaves the transform untouched unless the device has a config
            // entry with MarginFixHorizontal set.
            if (!setting.MarginFixHorizontal)
            {
                return false;
            }

            // Sets the left inset to 88 and the right to -88 while keeping the vertical offsets,
            // so a fully stretched rect loses 176 units of width, 88 on each side.
            rt.offsetMin = new Vector2(MarginFixX, rt.offsetMin.y);
            rt.offsetMax = new Vector2(-MarginFixX, rt.offsetMax.y);
            return true;
        }

        /// <summary>
        /// 上下边距
        /// </summary>
        /// <param name="rt"></param>
        /// <returns></returns>
        public static  bool MarginAdjustVertical(RectTransform rt)
        {
            if (rt == null)
            {
                return false;
            }

            var setting = GetConfigDataDeviceSetting();
            if (setting == null)
            {
                return false;
            }

            if (!setting.MarginFixVertical)
            {
                return false;
            }

            // Only the bottom edge is raised by 40; the top offset and both horizontal offsets
            // keep their current values.
            rt.offsetMin = new Vector2(rt.offsetMin.x, MarginFixY);
            return true;
        }   
    }
}
