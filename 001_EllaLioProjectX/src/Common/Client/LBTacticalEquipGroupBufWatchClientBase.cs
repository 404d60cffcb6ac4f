namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// What the client sides of the tactical equips that work through bufs share: the server
    /// attaches and removes the equip's bufs, and a watcher on the ship's buf container tells the
    /// group when one of the bufs it cares about comes or goes, from the group's initialization to
    /// its removal.
    /// </summary>
    public abstract class LBTacticalEquipGroupBufWatchClientBase : LBTacticalEquipGroupBase
    {
        protected TacticalEquipBufWatcherClient m_bufWatcher;

        protected LBTacticalEquipGroupBufWatchClientBase(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
            m_bufWatcher = new TacticalEquipBufWatcherClient(ownerShip, IsWatchedBuf);
            m_bufWatcher.EventOnWatchedBufAttach += OnBufAttach;
            m_bufWatcher.EventOnWatchedBufDetach += OnBufDetach;
        }

        public override void PostInitialize()
        {
            base.PostInitialize();
            m_bufWatcher.Start();
        }

        public override void Prepare4Remove()
        {
            m_bufWatcher.Stop();
            base.Prepare4Remove();
        }

        /// <summary>
        /// The buf at the given place of the equip config's buf list, 0 when the list is shorter.
        /// </summary>
        protected int GetConfBufId(int index)
        {
            return (m_confInfo != null && m_confInfo.BufIdList.Count > index) ? m_confInfo.BufIdList[index] : 0;
        }

        /// <summary>
        /// How long the buf lasts, in the space time unit (milliseconds).
        /// </summary>
        protected static float GetBufDuration(LBBufBase buf)
        {
            return buf.GetLifeEndTimeAbs() > buf.GetAttachTime() ? buf.GetLifeEndTimeAbs() - buf.GetAttachTime() : 0f;
        }

        protected abstract bool IsWatchedBuf(LBBufBase buf);

        protected abstract void OnBufAttach(LBBufBase buf);

        /// <summary>
        /// By default the buf ends by itself and only its start is shown.
        /// </summary>
        protected virtual void OnBufDetach(LBBufBase buf)
        {
        }
    }
}
