/*
 * Serializable mail record with sender and receiver ids, a title and content with their
 * format-string parameters, an optional binary payload, attachment items, and send, timeout and
 * display times.
 */
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public class MailInfo
	{
		/// <summary>
		/// A new mail is player-to-player, deleted automatically and has no binary content. Its
		/// lists and strings stay null until a caller sets them.
		/// </summary>
		public MailInfo()
		{
			this.m_mailType = MailType.MailType_Player2Player;
			this.m_deleteType = MailDeleteType.MailDeleteType_Auto;
			this.m_binContentType = MailBinContentType.MailBinContentType_None;
		}

		public ulong m_instanceId;
		public MailType m_mailType;
		public bool m_hasAttachment;
		public bool m_isReaded;
		public int m_predefineMailId;
		public MailDeleteType m_deleteType;
		public string m_senderGameUserId;
		public string m_senderPlayerName;
		public int m_senderAvartarId;
		public ProfessionType m_profession;
		public string m_senderGuildCodeName;
		public string m_receiverGameUserId;
		public string m_title;
		public List<FormatStringParamInfo> m_titleFormatStrParamList;
		public string m_content;
		public List<FormatStringParamInfo> m_contentFormatStrParamList;
		public byte[] m_binContent;
		public MailBinContentType m_binContentType;
		public List<ItemInfo> m_attachmentList;
		public DateTime m_sendTime;
		public DateTime m_timeoutTime;
		public DateTime m_displayTime;
		public int m_readedExpiredTime;
	}
}
