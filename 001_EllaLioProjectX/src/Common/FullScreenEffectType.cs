/*
 * Full-screen effects; FireBurning is its only member and the default.
 */
namespace EllaLio.ProjectX.Common
{
    public enum FullScreenEffectType
    {
        FireBurning,
    }
}
