using System;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Follows the bufs of one tactical equip on the client: the server attaches and detaches them,
    /// and the watcher tells its group whenever one of the bufs it cares about comes or goes.
    /// </summary>
    public class TacticalEquipBufWatcherClient
    {
        private readonly ILBInSpaceShip m_ownerShip;
        private readonly Func<LBBufBase, bool> m_isWatchedBuf;
        private LogicBlockShipCompBufContainerClient m_bufContainer;

        public event Action<LBBufBase> EventOnWatchedBufAttach;

        public event Action<LBBufBase> EventOnWatchedBufDetach;

        public TacticalEquipBufWatcherClient(ILBInSpaceShip ownerShip, Func<LBBufBase, bool> isWatchedBuf)
        {
            m_ownerShip = ownerShip;
            m_isWatchedBuf = isWatchedBuf;
        }

        /// <summary>
        /// Starts listening to the ship's buf container; returns false when the ship has no client
        /// buf container.
        /// </summary>
        public bool Start()
        {
            if (m_bufContainer != null)
            {
                return true;
            }
            m_bufContainer = m_ownerShip.GetLBBufContainer() as LogicBlockShipCompBufContainerClient;
            if (m_bufContainer == null)
            {
                return false;
            }
            m_bufContainer.EventOnAttachBuf += OnAttachBuf;
            m_bufContainer.EventOnDetachBuf += OnDetachBuf;
            return true;
        }

        public void Stop()
        {
            if (m_bufContainer == null)
            {
                return;
            }
            m_bufContainer.EventOnAttachBuf -= OnAttachBuf;
            m_bufContainer.EventOnDetachBuf -= OnDetachBuf;
            m_bufContainer = null;
        }

        /// <summary>
        /// The first watched buf the ship carries now, or null.
        /// </summary>
        public LBBufBase GetFirstWatchedBuf()
        {
            LogicBlockShipCompBufContainerBase container = m_ownerShip.GetLBBufContainer();
            if (container == null)
            {
                return null;
            }
            foreach (LBBufBase buf in container.GetAllNeedSyncBufList())
            {
                if (m_isWatchedBuf(buf))
                {
                    return buf;
                }
            }
            return null;
        }

        private void OnAttachBuf(LBBufBase buf, ILBBufSource source)
        {
            if (buf != null && m_isWatchedBuf(buf) && EventOnWatchedBufAttach != null)
            {
                EventOnWatchedBufAttach(buf);
            }
        }

        private void OnDetachBuf(LBBufBase buf)
        {
            if (buf != null && m_isWatchedBuf(buf) && EventOnWatchedBufDetach != null)
            {
                EventOnWatchedBufDetach(buf);
            }
        }
    }
}
