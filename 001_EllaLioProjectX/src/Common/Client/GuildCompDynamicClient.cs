/*
 * Client guild dynamic component whose constructor passes the owner to its base and also stores it
 * in kfl.
 */
namespace EllaLio.ProjectX.Common.Client
{
    public class GuildCompDynamicClient : GuildCompDynamicBase, IGuildCompDynamicClient, IGuildCompDynamicBase, IGuildDynamicClient, IGuildDynamicBase
    {
        public GuildCompDynamicClient(IGuildClientCompOwner owner) : base(owner)
        {
            kfl = owner;
        }
    }
}
