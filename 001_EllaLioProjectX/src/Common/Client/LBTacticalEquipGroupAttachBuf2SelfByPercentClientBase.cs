namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// What the tactical equips that attach one buf while a value (energy, shield) is low and
    /// another while it is high share on the client: the two bufs, and watching for either.
    /// </summary>
    public abstract class LBTacticalEquipGroupAttachBuf2SelfByPercentClientBase : LBTacticalEquipGroupBufWatchClientBase
    {
        protected LBTacticalEquipGroupAttachBuf2SelfByPercentClientBase(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        /// <summary>
        /// The buf attached while the value is below the low mark: the first buf of the config.
        /// </summary>
        public int LessThanCheckAttachBufId
        {
            get { return GetConfBufId(0); }
        }

        /// <summary>
        /// The buf attached while the value is above the high mark: the second buf of the config.
        /// </summary>
        public int MoreThanCheckAttachBufId
        {
            get { return GetConfBufId(1); }
        }

        protected override bool IsWatchedBuf(LBBufBase buf)
        {
            int id = buf.GetConfInfo().ID;
            return id != 0 && (id == LessThanCheckAttachBufId || id == MoreThanCheckAttachBufId);
        }
    }
}
