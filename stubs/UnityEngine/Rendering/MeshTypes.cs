// Stand-in for the Unity engine: value types of skinned meshes, animator state and particle
// vertex streams. The game names them only as type arguments (the hotfix delegate registrations).
namespace UnityEngine
{
    /// <summary>The skin weights of one vertex.</summary>
    public struct BoneWeight
    {
    }

    /// <summary>A clip that an animator layer is playing, with its weight.</summary>
    public struct AnimatorClipInfo
    {
    }

    /// <summary>The data a particle system writes into each particle vertex.</summary>
    public enum ParticleSystemVertexStream
    {
    }
}
