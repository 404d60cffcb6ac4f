/*
 * Client-side NPC ship. The constructor resolves five config records through the space context's
 * config loader: four use ids from the data container, and the AI record uses the monster record's
 * AIId. Initialize creates the property calculator and space-object blocks and runs the shared
 * InitializeAllComp. It then initializes IFF, properties, space object and the wing-ship control
 * stub in that order, and runs PostInitializeAllComp. Finally it seeds armor, shield and energy
 * from the data container and sets the police flag. Each config record is exposed both through a
 * Get method and through a property that return the same field.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ConfigData;


namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public class ClientNpcSpaceShip : ClientSpaceShip, ILBInSpaceNpcShip
    {
        /// <summary>
        /// Created inside Initialize, so this is null until Initialize reaches that point.
        /// </summary>
        protected LogicBlockShipCompWingShipCtrlStubClient m_lbWingShipCtrlStub;

        protected ConfigDataSpaceShipInfo m_shipConfInfo;

        // NPC船配置信息
        protected ConfigDataNpcShipInfo m_npcShipConfInfo;

        // NPC怪物配置信息
        protected ConfigDataNpcMonsterInfo m_npcMonsterConfInfo;

        // NPC船vmodel模板配置信息
        protected ConfigDataNpcShipTemplateInfo m_npcShipTemplateConfInfo;

        //npcAi模板
        protected ConfigDataNpcShipAIInfo m_npcShipAIInfo;

        /// <summary>
        /// Kept from the constructor only to be handed out through CreateAnimEffect.
        /// </summary>
        protected NpcShipAnimEffectType m_npcCreateAnimEffectType;

        public ClientNpcSpaceShip(uint objId, int confId, IInSpaceNpcShipDataContainer dc, ILBInSpaceShipCaptain captain, NpcShipAnimEffectType createEffect, IClientSolarSytemSpaceContext spaceContext, ShipGuildInfo guildInfo = null) : base(objId, confId, dc, captain,spaceContext, guildInfo)
        {
            m_npcCreateAnimEffectType = createEffect;
            m_shipConfInfo = spaceContext.GetConfigDataLoader().GetConfigDataSpaceShipInfo(dc.GetShipConfId());

            m_npcShipConfInfo = spaceContext.GetConfigDataLoader().GetConfigDataNpcShipInfo(dc.GetNpcShipConfigId());

            m_npcMonsterConfInfo = spaceContext.GetConfigDataLoader().GetConfigDataNpcMonsterInfo(dc.GetNpcMonsterConfigId());

            m_npcShipTemplateConfInfo = spaceContext.GetConfigDataLoader().GetConfigDataNpcShipTemplateInfo(dc.GetNPCShipTemplateId());

            // The AI lookup dereferences the monster config, so the monster lookup above must have
            // found a record, or construction throws.
            m_npcShipAIInfo = spaceContext.GetConfigDataLoader().GetConfigDataNpcShipAIInfo(m_npcMonsterConfInfo.AIId);
        }

        public override bool Initialize()
        {
            // These two blocks are created before InitializeAllComp but are initialized only after
            // it succeeds.
            m_lbPropertiesCalc = new LogicBlockShipCompInSpacePropertiesCalc();

            m_lbSpaceObject = new LogicBlockShipCompSpaceObjectClient();

            // IFF , AI等几乎所有企划配置都依赖的模块,先初始化
            if (!InitializeAllComp())
            {
                return false;
            }

            // The stub is created after InitializeAllComp, so that shared step cannot see it. It
            // is initialized after the space object and post-initialized in this class's
            // PostInitializeAllComp.
            m_lbWingShipCtrlStub = new LogicBlockShipCompWingShipCtrlStubClient();

            // The NPC IFF gets null as its second argument, whereas the player flag ship passes
            // the captain's faction credit map.
            if (!m_lbIFF.Initialize(this, null))
            {
                return false;
            }

            if (!m_lbPropertiesCalc.Initialize(this))
            {
                return false;
            }

            if (!m_lbSpaceObject.Initialize(this, m_spaceContext))
            {
                return false;
            }

            if (!m_lbWingShipCtrlStub.Initialize(this))
            {
                return false;
            }

            if (!PostInitializeAllComp())
            {
                return false;
            }

            // Runs only after every component has initialized and post-initialized, so the basic
            // context is ready before armor, shield and energy are copied from the data container.
            m_lbInSpaceBasicCtx.InitNpcArmorShieldEnergyByShipDC();

            // The police flag on the space-target block is derived from the monster config.
            m_lbSpaceTarget.SetIsPolice(CommonLogicUtil.IsPoliceNpcShipType(m_npcMonsterConfInfo));

            return true;
        }

        protected override bool PostInitializeAllComp()
        {
            // The base post-initialization runs first. If it fails, false is returned at once and
            // the wing-ship stub is never post-initialized.
            if (!base.PostInitializeAllComp())
            {
                return false;
            }

            if (!m_lbWingShipCtrlStub.PostInitialize())
            {
                return false;
            }

            return true;
        }

        public override ConfigData.SpaceObjectType GetInstanceType()
        {
            return ConfigData.SpaceObjectType.SpaceObjectType_NpcShip;
        }

        public override void CollectAllResources(List<string> resList)
        {
            GetLBResource().CollectAllResources(resList);

            // The LOD0 art path is added only when a monster config exists and its FixMinLODLevel
            // is 0. For example, FixMinLODLevel 2 skips it, and a null config skips it too.
            if (NpcMonsterConfInfo != null && NpcMonsterConfInfo.FixMinLODLevel == 0)
            {
                resList.Add(GetLBResource().GetArtLOD0ResourcePath());
            }
        }
        /// <summary>
        /// Hired-captain ships override this with their own IFF type.
        /// </summary>
        protected override LogicBlockShipCompIFFBase CreateShipCompIFF()
        {
            return new LogicBlockShipCompIFF4Npc();
        }

        protected override LogicBlockShipCompItemStoreClient CreateShipCompItemStore()
        {
            return new LogicBlockShipCompItemStoreClient();
        }

        public override bool IsPlayerShip()
        {
            return false;
        }

        public override bool IsHiredCaptainShip()
        {
            return false;
        }

        public override bool IsNpcShip()
        {
            return true;
        }

        public int GetNpcMonsterLevel()
        {
            // The as-cast yields null if the data container is not an INpcShipDataContainer, and
            // the call then throws. A container of that type is required.
            return (m_dataContainer as INpcShipDataContainer).GetNPCMonsterLevel();
        }

        public ConfigDataNpcShipInfo GetNpcShipConfInfo()
        {
            return m_npcShipConfInfo;
        }

        public ConfigDataNpcMonsterInfo GetNpcMonsterConfInfo()
        {
            return m_npcMonsterConfInfo;
        }

        public ConfigDataNpcShipTemplateInfo GetNpcShipTemplateConfInfo()
        {
            return m_npcShipTemplateConfInfo;
        }

        public ConfigDataNpcMonsterLevelDropInfo GetNpcShipTypeLevelDropInfo()
        {
            // On this client there is never a level drop record, so callers always get null.
            return null;
        }

        public LogicBlockShipCompWingShipCtrlStubBase GetLBWingShipCtrlStub()
        {
            return m_lbWingShipCtrlStub;
        }

        public ConfigDataNpcShipAIInfo GetNpcShipAIConfInfo()
        {
            return m_npcShipAIInfo;
        }

        public ConfigDataSpaceShipInfo ShipConfInfo
        {
            get
            {
                return m_shipConfInfo;
            }
        }

        public ConfigDataNpcShipInfo NpcShipConfInfo
        {
            get
            {
                return m_npcShipConfInfo;
            }
        }

        public ConfigDataNpcMonsterInfo NpcMonsterConfInfo
        {
            get
            {
                return m_npcMonsterConfInfo;
            }
        }

        public ConfigDataNpcShipTemplateInfo NpcShipTemplateConfInfo
        {
            get
            {
                return m_npcShipTemplateConfInfo;
            }
        }

        public ConfigDataNpcShipAIInfo NpcShipAIInfo
        {
            get
            {
                return m_npcShipAIInfo;
            }
        }

        public NpcShipAnimEffectType CreateAnimEffect
        {
            get
            {
                return m_npcCreateAnimEffectType;
            }
        }
    }
}
