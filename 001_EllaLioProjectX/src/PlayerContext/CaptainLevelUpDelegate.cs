using System.Collections.Generic;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// A hired captain levelled up: its feats before the level-up, the addition feats it has
        /// now and the innate feats it gained.
        /// </summary>
        public delegate void CaptainLevelUpDelegate(ulong captainInstanceId, int currentLevel,
            List<LBNpcCaptainFeats> preFeats, List<LBNpcCaptainFeats> newFeats, List<LBNpcCaptainFeats> upFeats);
    }
}
