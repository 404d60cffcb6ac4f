/*
 * Wraps a mail with a slot index that defaults to -1, a deleted flag, and a version that starts at
 * 1.
 */
using System;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public class StoredMailInfo
	{
		public StoredMailInfo()
		{
			this.m_index = -1;
			this.m_version = 1u;
		}

		public int m_index;
		public bool m_deleted;
		public uint m_version;
		public MailInfo m_mailInfo;
	}
}
