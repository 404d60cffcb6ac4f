/*
 * Plain data for one trade list row, read by TradeItemMenuItemUIController when it fills and
 * refreshes the row.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    public class TradeItemMenuItemData
    {
        public int m_typeId;
        public int m_itemId;
        public string m_str;
        public int m_ownAmount;
        public int m_factionCreditLevel;
        public bool m_isPersonal;
        
        public TradeUITaskTabType m_curTab;
    }
}
