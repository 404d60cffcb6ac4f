/*
 * Holds a guild's custom ship templates with a version number; the template list starts empty.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public class GuildShipCustomTemplateInfo
	{
        public GuildShipCustomTemplateInfo()
        {
            m_templateList = new List<ShipCustomTemplateInfo>();
        }
		public List<ShipCustomTemplateInfo> m_templateList;
		public ushort m_version;
	}
}
