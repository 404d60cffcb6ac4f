/*
 * Holds shop state that UpdateDataCache sets from the start intent, only on first init or resume.
 */
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using EllaLio.ProjectX;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common.Client;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class NpcShopMainUITask
    {
        /// <summary>
        /// When true, the sell modes list the current trade goods instead of stored items.
        /// </summary>
        private bool m_isTradeSaleShop;
        private string m_npcShopName;
    }
}
