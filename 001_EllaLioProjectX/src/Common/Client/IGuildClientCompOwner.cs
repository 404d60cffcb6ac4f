/*
 * Gives guild client components the guild data container and the component protocol object.
 */
namespace EllaLio.ProjectX.Common.Client
{
    public interface IGuildClientCompOwner : IGuildCompOwnerBase
    {
        IGuildDataContainerClient GetGuildDataContainer();

        IGuildCompProtocolClient GetCompProtocol();
    }
}
