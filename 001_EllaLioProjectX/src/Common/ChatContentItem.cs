using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A link to an item by its type and config id.
    /// </summary>
    public class ChatContentItem : ChatInfo
    {
        public StoreItemType m_type;
        public int m_configId;
    }
}
