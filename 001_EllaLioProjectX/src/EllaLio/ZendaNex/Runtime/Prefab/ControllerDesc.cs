using System;

namespace EllaLio.ZendaNex.Runtime.Prefab
{
    /// <summary>
    /// A controller to add to a prefab: its type, its name and the path of the child it goes on.
    /// </summary>
    [Serializable]
    public class ControllerDesc
    {
        public string m_ctrlName;
        public TypeDNName m_ctrlTypeDNName;
        public string m_attachPath;
        public string m_luaModuleName;
    }
}
