using EllaLio.ProjectX.Common.LogicBlock.Alliance.DataContainer;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The client's alliance invite data container.
    /// </summary>
    public interface IAllianceDCInviteClient : IAllianceDCInvite
    {
    }
}
