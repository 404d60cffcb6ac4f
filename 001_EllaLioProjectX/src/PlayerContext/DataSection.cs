using System;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// Base of the player context's data sections. Version counts the changes the client holds;
    /// PersistentVersion is the version last written to the local cache, so a section whose two
    /// versions differ has changes still to flush.
    /// </summary>
    [Serializable]
    public abstract class DataSection
    {
        public ushort Version
        {
            get { return m_version; }
        }

        public ushort PersistentVersion
        {
            get { return m_persistentVersion; }
        }

        /// <summary>
        /// Takes the version the server sent with the section's data.
        /// </summary>
        public void SetVersion(ushort version)
        {
            m_version = version;
        }

        /// <summary>
        /// Marks a local change: the version moves on, so the section needs a flush.
        /// </summary>
        public void SetDirty()
        {
            m_version++;
        }

        /// <summary>
        /// SetDirty when the edit changed something (a set's Add, a list's Remove ...).
        /// </summary>
        protected void SetDirtyWhen(bool changed)
        {
            if (changed)
            {
                SetDirty();
            }
        }

        /// <summary>
        /// After loading from the cache both versions are the saved one: nothing is left to flush.
        /// </summary>
        public virtual void InitWithPersistentVersion(ushort version)
        {
            m_version = version;
            m_persistentVersion = version;
        }

        public virtual void ClearPersistentVersion()
        {
            m_persistentVersion = 0;
        }

        public virtual bool NeedFlushPersistent()
        {
            return m_version != m_persistentVersion;
        }

        public virtual void OnFlushed()
        {
            m_persistentVersion = m_version;
        }

        protected ushort m_version;
        protected ushort m_persistentVersion;
    }
}
