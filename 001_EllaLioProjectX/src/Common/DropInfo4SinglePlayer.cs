using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The items of a drop box that one player may pick up.
    /// </summary>
    [Serializable]
    public class DropInfo4SinglePlayer
    {
        public string m_ownerPlayerGameUserId;
        public List<ItemInfo> m_itemList = new List<ItemInfo>();
    }
}
