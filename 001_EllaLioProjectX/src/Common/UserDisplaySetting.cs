/*
 * Holds the user's display options and the graphics quality level as serializable state. Reset
 * turns every display toggle on and sets the quality level to None.
 */
using System;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
    public class UserDisplaySetting
    {
		/// <summary>
		/// Backs GraphicQualityLevel, whose getter and setter add no checks.
		/// </summary>
		private LogicBlockUserSettingClient.GraphicQualityLevel m_graphicQualityLevel;

		/// <summary>
		/// 构造
		/// </summary>
		public UserDisplaySetting()
        {

        }

        /// <summary>
        /// 重设
        /// </summary>
        public void Reset()
        {
			LowFrameRateLimit = true;
			ShipDisplayState = true;
			ShadowDisplayState = true;
			DamageTextDisplayState = true;
			SpecialEffectState = true;
			// None here presumably means no quality has been chosen yet. The constructor does not
			// call Reset, so defaults apply only when an owner such as LogicBlockUserSetting calls
			// it.
			m_graphicQualityLevel = LogicBlockUserSettingClient.GraphicQualityLevel.None;
        }

		/// <summary>
		/// 帧率限制
		/// </summary>
		public bool LowFrameRateLimit { get; set; }

		/// <summary>
		/// 是否显示舰船
		/// </summary>
		public bool ShipDisplayState { get; set; }

		/// <summary>
		/// 是否播放特效
		/// </summary>
		public bool SpecialEffectState { get; set; }

		/// <summary>
		/// 是否显示阴影
		/// </summary>
		public bool ShadowDisplayState { get; set; }

		/// <summary>
		/// 是否显示伤害文字
		/// </summary>
		public bool DamageTextDisplayState { get; set; }

		/// <summary>
		/// 画质等级
		/// </summary>
		public LogicBlockUserSettingClient.GraphicQualityLevel GraphicQualityLevel
		{
			get
			{
				return m_graphicQualityLevel;
			}
			set
			{
				m_graphicQualityLevel = value;
			}
		}
	}
}
