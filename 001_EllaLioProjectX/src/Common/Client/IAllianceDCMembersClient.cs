using EllaLio.ProjectX.Common.LogicBlock.Alliance.DataContainer;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The client's alliance member data container.
    /// </summary>
    public interface IAllianceDCMembersClient : IAllianceDCMembers
    {
    }
}
