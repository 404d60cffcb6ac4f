/*
 * Renders one flagship operation-log entry. UpdateViewOnLogItem uses the log's type as an integer
 * key to fetch that type's config. From the config it gets the localized type name and a
 * description template. It also sets a background color state chosen from the type, the creation
 * date, and the solar system name. The content text is built by filling the description template
 * with the log's own parameters. GetItemColorStateByLogType sorts the listed log types into four
 * color states: ship handling, captain changes, hangar movement and destruction.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Runtime.UI;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildFlagShipLogItemUIController : UIControllerBase
    {
        // Auto bind from logic codes // start

        [AutoBind(".", AutoBindAttribute.InitState.NotInit)]
        public ScrollItemBaseUIController m_scrollItemCtrl;

        [AutoBind("./ContentGroup/ContentText", AutoBindAttribute.InitState.NotInit)]
        public Text m_contentText;

        [AutoBind("./ContentGroup/FixationGroup/PlaceText", AutoBindAttribute.InitState.NotInit)]
        public Text m_placeText;

        [AutoBind("./ContentGroup/FixationGroup/TimeText", AutoBindAttribute.InitState.NotInit)]
        public Text m_timeText;

        [AutoBind("./ContentGroup/FixationGroup/TitleText", AutoBindAttribute.InitState.NotInit)]
        public Text m_logTypeNameText;

        [AutoBind("./ContentGroup/FixationGroup/TitleImage", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_logTypeBgStateCtrl;

        // Auto bind from logic codes // end

        #region Init

        public void Init()
        {
            // This passes false as the second argument to the scroll item setup, where the filter
            // row passes true.
            m_scrollItemCtrl.Init(this, false);
        }

        #endregion Init

        #region View Refresh Logic

        /// <summary>
        /// 更新日志条目UI
        /// </summary>
        /// <param name="logInfo"></param>
        public void UpdateViewOnLogItem(GuildFlagShipOptLogInfo logInfo)
        {
            var logType = logInfo.m_type;
            // The enum is cast to int to act as the config id. NameStrKey, DescStrKey and the
            // parameter type list all come from this one record.
            var typeConfigData = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildFlagShipOptLogInfo((int)logType);
            // The type is mapped to a state name on the TitleImage state controller. Log types
            // outside the switch yield null.
            var stateName = GetItemColorStateByLogType(logInfo.m_type);
            m_logTypeBgStateCtrl.SetToUIStateExtra(stateName, true, false, null);
            m_logTypeNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(typeConfigData.NameStrKey);

            // The pattern "yy-MM-dd" shows a two-digit year, month and day, with no time of day.
            m_timeText.text = logInfo.m_createTime.ToString("yy-MM-dd");
            // The solar system is looked up in the GDB data by the log's id, and CommonLogicUtil
            // turns it into a display name.
            var solarSystemInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(logInfo.m_solarSystemId);
            m_placeText.text = CommonLogicUtil.GetSolarSystemName(solarSystemInfo);

            var logDescText = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(typeConfigData.DescStrKey);
            // The template comes from the type config and the values from the log entry. The
            // config's parameter type list is passed with the log's parameter list, so both need
            // to line up in order for the text to format.
            m_contentText.text = StringFormatUtil.ParseFormatString(
                logDescText,
                typeConfigData.ContentFormatStringParamTypeList,
                logInfo.m_contentFormatStrParamList);
        }
        /// <summary>
        /// 根据日志类型获取 Item 预制体的 UI State
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private static string GetItemColorStateByLogType(GuildFlagShipOptLogType type)
        {
            // Returned names must exist as states on the TitleImage controller. For example,
            // PackShip and SupplementFuel both give "Green", and either destruction type gives
            // "Red".
            switch (type)
            {
                case GuildFlagShipOptLogType.GuildFlagShipOptLogType_UnpackShip:
                case GuildFlagShipOptLogType.GuildFlagShipOptLogType_PackShip:
                case GuildFlagShipOptLogType.GuildFlagShipOptLogType_SupplementFuel:
                    return "Green";
                case GuildFlagShipOptLogType.GuildFlagShipOptLogType_CaptainRegister:
                case GuildFlagShipOptLogType.GuildFlagShipOptLogType_CaptainUnregisterForSelf:
                case GuildFlagShipOptLogType.GuildFlagShipOptLogType_CaptainUnregisterForOther:
                    return "Blue";
                case GuildFlagShipOptLogType.GuildFlagShipOptLogType_LeaveHangar:
                case GuildFlagShipOptLogType.GuildFlagShipOptLogType_ReturnHangar:
                    return "Gray";
                case GuildFlagShipOptLogType.GuildFlagShipOptLogType_FlagShipDestroyed:
                case GuildFlagShipOptLogType.GuildFlagShipOptLogType_HangarDestroyed:
                    return "Red";
                // Any type not listed here, including types added later, returns null instead of a
                // color.
                default:
                    return null;
            }
        }

        #endregion View Refresh Logic
    }
}
