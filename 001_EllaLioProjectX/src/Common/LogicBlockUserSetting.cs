/*
 * Bundles the common and display user settings into one serializable object and fills both with
 * their defaults on construction.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LogicBlockUserSetting
    {
        public UserCommonSetting m_commonSetting;
        public UserDisplaySetting m_displaySetting;

        /// <summary>
        /// 构造
        /// </summary>
        public LogicBlockUserSetting()
        {
			m_commonSetting = new UserCommonSetting();
			m_displaySetting = new UserDisplaySetting();
			// Must follow both assignments above, since Reset calls into each sub-setting.
			Reset();
		}

        /// <summary>
        /// 重设
        /// </summary>
        public void Reset()
		{
			m_commonSetting.Reset();
			m_displaySetting.Reset();
		}
    }
}
