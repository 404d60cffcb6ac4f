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
        // The tech section's version (DSPlayerTechNtf), raised by each change of the techs or the upgrade.
        public int TechVersion = NewFirstVersion();
        // The crack slots: four come free (LogicBlockCrackBase sells slots 4 and 5), the queue of
        // box store indexes (the head cracking from its start to its end time), the cracked boxes.
        public readonly CrackSlotInfo Crack = new CrackSlotInfo { m_availableSlotCount = 4 };
        public readonly List<int> CrackedBoxes = new List<int>();
        public int CrackVersion = NewFirstVersion();

        /// <summary>
        /// One item of the store slot leaves its stack for a slot of its own, marked with the
        /// suspend reason (the client's SuspendItem); the new slot.
        /// </summary>
        public StoreItem SuspendItem(StoreItem src, uint flag)
        {
            src.Count--;
            src.Version++;
            var dest = StoreItems.Find(i => i.Count <= 0 && i != src);
            if (dest == null)
            {
                dest = new StoreItem { Index = StoreItems.Count };
                StoreItems.Add(dest);
            }
            dest.ItemType = src.ItemType;
            dest.ConfigId = src.ConfigId;
            dest.IsBind = src.IsBind;
            dest.Count = 1;
            dest.Flag = flag;
            dest.InstanceId = ++LastItemInstanceId;
            dest.Version++;
            ItemStoreVersion++;
            return dest;
        }
    }
}
