/*
 * Client-side ship for a hired captain. It reuses the NPC ship's construction and config lookups,
 * but reports itself as a hired-captain ship and not as an NPC. Its name, name ids and level come
 * from the captain passed to the constructor, cast to LBInSpaceShipHiredCaptain. It also overrides
 * resource collection and the IFF component.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public class ClientHiredCaptainSpaceShip : ClientNpcSpaceShip
    {
        /// <summary>
        /// All arguments go straight to the NPC base constructor, which loads the ship, NPC ship,
        /// monster, template and AI config records from the data container's ids.
        /// </summary>
        public ClientHiredCaptainSpaceShip(uint objId, int confId, IInSpaceNpcShipDataContainer dc, ILBInSpaceShipCaptain captain, NpcShipAnimEffectType createEffect, IClientSolarSytemSpaceContext spaceContext, ShipGuildInfo guildInfo = null) : base(objId, confId, dc, captain, createEffect, spaceContext, guildInfo)
        {
        }

        public override ConfigData.SpaceObjectType GetInstanceType()
        {
            return ConfigData.SpaceObjectType.SpaceObjectType_HiredCaptainShip;
        }

        public override string GetName()
        {
            // If m_captain is null or is not a LBInSpaceShipHiredCaptain, the cast yields null and
            // the name falls back to the empty string.
            LBInSpaceShipHiredCaptain captain = m_captain as LBInSpaceShipHiredCaptain;
            if (captain != null)
            {
                return captain.GetCaptainName();
            }

            return String.Empty;
        }

        public int GetCaptainFirstNameId()
        {
            // Like the last-name and level getters, this returns 0 when the captain is not a hired
            // captain, so 0 can mean either a real id or no hired captain.
            LBInSpaceShipHiredCaptain captain = m_captain as LBInSpaceShipHiredCaptain;
            if (captain != null)
            {
                return captain.GetNpcCaptainInfo().m_staticInfo.m_firstNameId;
            } 

            return 0;
        }

        public int GetCaptainLastNameId()
        {
            LBInSpaceShipHiredCaptain captain = m_captain as LBInSpaceShipHiredCaptain;
            if (captain != null)
            {
                return captain.GetNpcCaptainInfo().m_staticInfo.m_lastNameId;
            } 

            return 0;
        }

        public int GetCaptainLevel()
        {
            LBInSpaceShipHiredCaptain captain = m_captain as LBInSpaceShipHiredCaptain;
            if (captain != null)
            {
                return captain.GetNpcCaptainInfo().GetLevel();
            } 

            return 0;
        }

        /// <summary>
        /// Unlike the NPC base, this never adds the LOD0 art path, whatever the monster config's
        /// FixMinLODLevel is.
        /// </summary>
        public override void CollectAllResources(System.Collections.Generic.List<string> resList)
        {
            GetLBResource().CollectAllResources(resList);
        }
        
  
        protected override LogicBlockShipCompIFFBase CreateShipCompIFF()
        {
            return new LogicBlockShipCompIFF4HiredCaptain();
        }

        /// <summary>
        /// Together with IsHiredCaptainShip, this makes the ship classify as a hired captain and
        /// not an NPC, even though it derives from ClientNpcSpaceShip. IsPlayerShip stays false
        /// from the base.
        /// </summary>
        public override bool IsNpcShip()
        {
            return false;
        }

        public override bool IsHiredCaptainShip()
        {
            return true;
        }

        public bool IsOwnerPlayerNullOrEmpty()
        {
            // This reads m_captain without the hired-captain cast, so it works for any captain
            // type. It is true when the owner's game user id is null or empty.
            return string.IsNullOrEmpty(m_captain.GetPlayerGameUserId());
        }
    }
}
