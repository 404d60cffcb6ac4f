using UnityEngine;

namespace EllaLio.ZendaNex.Runtime.Resource
{
    /// <summary>
    /// An asset that holds raw bytes (an assembly, a packed table ...).
    /// </summary>
    public class BytesScripableObject : ScriptableObject
    {
        [SerializeField]
        protected byte[] m_bytes;

        public byte[] GetBytes()
        {
            return m_bytes;
        }

        public virtual void SetBytes(byte[] bytes)
        {
            m_bytes = bytes;
        }
    }
}
