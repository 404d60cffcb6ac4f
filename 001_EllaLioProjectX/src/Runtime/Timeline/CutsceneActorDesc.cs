using UnityEngine;

namespace EllaLio.ProjectX.Runtime.Timeline
{
    /// <summary>
    /// One actor of a cutscene: its name in ship actions, the animated dummy its stand-in ship
    /// follows, and the LOD level the stand-in is fixed at.
    /// </summary>
    public class CutsceneActorDesc : MonoBehaviour
    {
        public string ActorName;
        public Transform ActorDummy;
        public int FixLODLevel;
    }
}
