using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's purchase orders: what the guild wants bought and how much of it is still to
    /// come.
    /// </summary>
    [Serializable]
    public class GuildCompPurchaseOrderBase : GuildCompBase, IGuildCompPurchaseOrderBase
    {
        public GuildCompPurchaseOrderBase(IGuildCompOwnerBase owner)
            : base(owner)
        {
        }

        public List<GuildPurchaseOrderInfo> GetGuildPurchaseOrderListInfo()
        {
            return DC.GetGuildPurchaseOrderListInfo();
        }

        public void AddGuildPurchaseOrder(GuildPurchaseOrderInfo info)
        {
            DC.AddGuildPurchaseOrder(info);
        }

        public bool UpdateGuildPurchaseOrder(GuildPurchaseOrderInfo info)
        {
            return DC.UpdateGuildPurchaseOrder(info);
        }

        public bool CancelGuildPurchaseOrder(ulong orderInstanceId)
        {
            return DC.CancelGuildPurchaseOrder(orderInstanceId);
        }
    }
}
