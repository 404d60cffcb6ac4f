// Stand-in for the game server: the production lines of one character.
using System.Collections.Generic;
using EllaLio.ProjectX.Common;

namespace GameServer
{
    public partial class PlayerCharacter
    {
        // The character's production lines by index, as the client's DataSectionProduceInfo
        // numbers them (0, 1, ...); an idle line has blueprint 0.
        public readonly List<ProductionLineInfo> ProductionLines = new List<ProductionLineInfo>();
        public int ProduceVersion = NewFirstVersion();
        // The learnt techs' levels by tech id, and the one running upgrade (null when none).
        public readonly Dictionary<int, int> Techs = new Dictionary<int, int>();
        public TechUpgradeInfo TechUpgrade;
    }
}
