/*
 * Client player context provider for the guild data container and the item store recommend-mark
 * data container.
 */
namespace EllaLio.ProjectX.Common.Client
{
    public interface ILBPlayerContextDCProviderClient
    {
        IGuildDataContainerClient GetGuildDC();

        IItemStoreRecommendMarkDataContainer GetItemStoreRecommendMarkDC();
    }
}
