using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    public partial class LogicBlockShipCompSpaceTargetClient
    {
        /// <summary>
        /// On the client an equipment's buf is not attached here: the server attaches it and the
        /// buf arrives through the sync events (LogicBlockShipCompBufContainerClient.OnSyncEventAttachBufInSpace),
        /// so no local buf instance is made and the id is 0.
        /// </summary>
        public override ulong OnAttachBufByEquip(int bufId, uint bufLifeTime, float bufInstanceParam1, ILBSpaceTarget srcTarget, EquipType equipType)
        {
            return 0;
        }

        /// <summary>
        /// The server detaches the buf and syncs the removal (OnSyncEventDetachBuf); nothing was
        /// attached locally by OnAttachBufByEquip.
        /// </summary>
        public override void OnDetachBufByEquip(int bufId, ulong instanceid)
        {
        }
    }
}
