/*
 * Plain data for a trade item category entry, with faction and icon path.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    public class TradeItemTypeMenuItemData
    {
        public int m_typeId;
        public string m_str;
        public int m_factionId;
        public string m_iconResPath;
    }
}
