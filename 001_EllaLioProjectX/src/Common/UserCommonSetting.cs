using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class UserCommonSetting
    {
        /// <summary>
        /// 构造
        /// </summary>
        public UserCommonSetting()
        {

        }

        /// <summary>
        /// 是否开启编队邀请提示
        /// </summary>
        public bool TroopInvitePromptState { get; set; }

        /// <summary>
        /// 音乐开关
        /// </summary>
        public bool MusicState { get; private set; }

        /// <summary>
        /// 音效开关
        /// </summary>
        public bool SoundEffectState { get; private set; }


		/// <summary>
		/// 设置音乐状态
		/// </summary>
		public void SetMusicState(bool state)
		{
			MusicState = state;
		}

		/// <summary>
		/// 设置音效状态
		/// </summary>
		public void SetSoundEffectState(bool state)
		{
			SoundEffectState = state;
		}

		/// <summary>
		/// 是否开启非法范围攻击提示
		/// </summary>
		public bool IllegalRangeAttackPromptState { get; set; }

		/// <summary>
		/// 是否开启非法攻击提示
		/// </summary>
		public bool IllegalAttackPromptState { get; set; }

 		/// <summary>
 		/// 语言
 		/// </summary>
 		public LanguageType LanguageCode { get; private set; }

        /// <summary>
        /// 设置语言环境
        /// </summary>
        public void SetLanguageCode(LanguageType code)
        {
            LanguageCode = code;
        }

        /// <summary>
        /// 重设
        /// </summary>
        public void Reset()
		{
			// Reset turns every prompt and sound switch back on, so any value the player turned
			// off is lost.
			TroopInvitePromptState = true;
			SetMusicState(true);
			SetSoundEffectState(true);
            // English is the default language after every reset, regardless of any language chosen
            // earlier.
            SetLanguageCode(LanguageType.LanguageType_English);
            IllegalRangeAttackPromptState = true;
            IllegalAttackPromptState = true;
        }
    }
}
