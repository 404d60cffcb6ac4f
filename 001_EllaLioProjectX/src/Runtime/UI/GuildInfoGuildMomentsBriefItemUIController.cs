/*
 * Shows one guild moment as a brief line. The predefined config entry for the moment's subtype
 * supplies a string-table key and parameter types. These are combined with the moment's own brief
 * parameters to make the displayed text. The time label shows how long ago the moment was created,
 * measured from current server time.
 */
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildInfoGuildMomentsBriefItemUIController : UIControllerBase
    {
        #region UI Property

        [AutoBind("./TimeText")]
        public Text m_timeText;

        [AutoBind("./Backgroud Text/TextExpand")]
        public TextExpand m_textExpand;

        #endregion

        public void UpdateMomentsBriefItem(GuildMomentsInfo info)
        {
            var configGuildMomentsPredefineInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataPredefineGuildMomentsInfo(info.m_subTypeId);
            var briefFormatStr = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(configGuildMomentsPredefineInfo.BriefStrKey);
            var missionName =  StringFormatUtil.ParseFormatString(briefFormatStr, configGuildMomentsPredefineInfo.BriefFormatStringParamTypeList, info.m_briefFormatStrParamList);
            m_textExpand.text = missionName;

            var serverTime = GameManager.Instance.PlayerContext.GetCurrServerTime();
            // The age is server time minus creation time, so a moment created 90 units before now
            // yields 90. GetTimeStringWithPostfix decides the units and the wording.
            var deltaTime = serverTime - info.m_createTime;

            m_timeText.text = StringFormatUtil.GetTimeStringWithPostfix(deltaTime);
        }
    }
}
