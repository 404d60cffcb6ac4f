/*
 * Exposes the values of sixteen lookup tables held by this loader, one method per table, each as a
 * lazily produced non-generic sequence. Every method walks its table's key-value entries and
 * yields only the values, so callers get the stored records without their keys. Nothing is copied
 * up front: a method's body runs only when its result is enumerated, and it reads whatever the
 * table holds at that moment.
 */
using System.Collections;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.ConfigData;

namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// Because this is an iterator, calling it does no work. Each new enumeration starts again
        /// from the table's first entry.
        /// </summary>
        public IEnumerable LoadGeoMetryTerrainCell()
        {
            // An empty table yields an empty sequence rather than failing.
            foreach (var item in this.mGeoMetryTerrainCellTable)
            {
                // Results are returned as plain objects through the non-generic IEnumerable, so
                // callers must cast each one to its record type.
                yield return item.Value;
            }
        }

        public IEnumerable LoadPassiveSkill()
        {
            foreach (var item in this.mPassiveSkillTable)
            {
                yield return item.Value;
            }
        }

        public IEnumerable LoadPassiveSkillLevel()
        {
            foreach (var item in this.mPassiveSkillLevelTable)
            {
                yield return item.Value;
            }
        }

        public IEnumerable LoadPassiveSkillType()
        {
            foreach (var item in this.mPassiveSkillTypeTable)
            {
                yield return item.Value;
            }
        }

        public IEnumerable LoadPersonalTradeItemType()
        {
            foreach (var item in this.mPersonalTradeItemTypeTable)
            {
                yield return item.Value;
            }
        }

        public IEnumerable LoadPlanetLikeBuilding()
        {
            foreach (var item in this.mPlanetLikeBuildingTable)
            {
                yield return item.Value;
            }
        }

        /// <summary>
        /// Like the methods above, this follows the same pattern: it yields values in the table's
        /// own enumeration order and does no filtering.
        /// </summary>
        public IEnumerable LoadPlayerRegion()
        {
            foreach (var item in this.mPlayerRegionTable)
            {
                yield return item.Value;
            }
        }

        public IEnumerable LoadPlayerSpaceShipList()
        {
            foreach (var item in this.mPlayerSpaceShipListTable)
            {
                yield return item.Value;
            }
        }

        public IEnumerable LoadPlayerStoreItemList()
        {
            foreach (var item in this.mPlayerStoreItemListTable)
            {
                yield return item.Value;
            }
        }

        public IEnumerable LoadPoliceMonterTeam()
        {
            foreach (var item in this.mPoliceMonterTeamTable)
            {
                yield return item.Value;
            }
        }

        public IEnumerable LoadPredefineGuildBenefits()
        {
            foreach (var item in this.mPredefineGuildBenefitsTable)
            {
                yield return item.Value;
            }
        }

        public IEnumerable LoadPredefineGuildMoments()
        {
            foreach (var item in this.mPredefineGuildMomentsTable)
            {
                yield return item.Value;
            }
        }

        public IEnumerable LoadPredefineMail()
        {
            foreach (var item in this.mPredefineMailTable)
            {
                yield return item.Value;
            }
        }

        /// <summary>
        /// The casing of this method name and of its field is kept exactly as declared.
        /// </summary>
        public IEnumerable LoadPreDefineNpcCaptainStatic()
        {
            foreach (var item in this.mPreDefineNpcCaptainStaticTable)
            {
                yield return item.Value;
            }
        }

        public IEnumerable LoadProduceBlueprint()
        {
            foreach (var item in this.mProduceBlueprintTable)
            {
                yield return item.Value;
            }
        }

        /// <summary>
        /// Like the others, this makes one pass over the table per enumeration. Enumerating twice
        /// walks the table twice.
        /// </summary>
        public IEnumerable LoadProduceUnlock()
        {
            foreach (var item in this.mProduceUnlockTable)
            {
                yield return item.Value;
            }
        }
    }
}
