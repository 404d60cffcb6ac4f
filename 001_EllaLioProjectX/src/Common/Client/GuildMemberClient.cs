/*
 * Forwards a client-side guild member's basic and dynamic info updates to its data container,
 * reaching it through the container the base class stores.
 */
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Common.Client
{
    public class GuildMemberClient : GuildMemberBase
    {
        public GuildMemberClient(IGuildDataContainerBase dc, GuildMemberInfo readOnlyInfo) 
            : base(dc, readOnlyInfo) { }

        public void UpdateBasicInfo(GuildMemberBasicInfo basicInfo)
        {
            DC.UpdateMemberBasicInfo(m_readOnlyInfo, basicInfo);
        }

        public void UpdateDynamicInfo(GuildMemberDynamicInfo dynamicInfo)
        {
            DC.UpdateMemberDynamicInfo(m_readOnlyInfo, dynamicInfo);
        }

        private IGuildDataContainerClient DC
        {
			get
			{
                // The explicit cast throws InvalidCastException if the constructor's container
                // does not implement IGuildDataContainerClient.
                return (IGuildDataContainerClient)m_dc;
            }
        }
    }
}
