/*
 * Extends the player context logic block provider with client getters for the space scene,
 * wormhole, solar system pool info and custom data blocks.
 */
namespace EllaLio.ProjectX.Common.Client
{
    public interface ILBPlayerContextLBProviderClient : ILBPlayerContextLBProvider
    {
        LogicBlockSpaceSceneClient GetLBSpaceScene();

        LogicBlockCompWormholeClient GetLBWormhole();

        LogicBlockSolarSystemPoolCountInfoClient GetLBSolarSystemPoolInfo();

        LogicBlockClientCustomData GetLBClientCustomData();
    }
}
