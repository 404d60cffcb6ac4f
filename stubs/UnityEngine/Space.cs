// Stand-in for the Unity engine: Space, the frame a rotation or move is given in.
namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }
}
