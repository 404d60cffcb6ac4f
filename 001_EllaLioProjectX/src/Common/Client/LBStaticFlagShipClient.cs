/*
 * Builds a client-side static flag ship by wiring a fixed set of logic-block components around a
 * flag ship data container and a guild item store. The constructor runs in three phases: it
 * creates every component, then calls each one's Initialize with this ship, then runs
 * PostInitialize. The getters afterwards hand out those same component instances or read straight
 * through to the data container.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using UnityEngine;
using EllaLio.PropertiesCalculater;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    public class LBStaticFlagShipClient : LBStaticShipClientBase, ILBStaticFlagShip
    {
        protected LogicBlockShipCompWeaponEquipSetupClient4FlagShip m_lbCompWeaponEquipSetup;
        protected LogicBlockShipCompWeaponEquipSetupEnv4FlagShip m_lbCompWeaponEquipSetupEnv;
        protected LogicBlockShipCompStaticResource m_lbCompResouce;
        protected LogicBlockFlagShipCompStaticBasicInfo m_lbCompFlagShipBasicInfo;
        /// <summary>
        /// Kept with its flag ship interface type so GetUnpackTime and GetInstanceId can read from
        /// it directly.
        /// </summary>
        protected IStaticFlagShipDataContainer m_shipDC;
        /// <summary>
        /// Held only so GetGuildItemStore can return it; this constructor builds no ship-level item
        /// store component.
        /// </summary>
        protected IGuildItemStoreItemOperationClient m_guildItemStore;

        public LBStaticFlagShipClient(IStaticFlagShipDataContainer flagShipDC, IGuildItemStoreItemOperationClient guildItemStore, int hangarIndex, ILBShipCaptain captain)
            : base(flagShipDC, hangarIndex, captain)
        {
            this.m_shipDC = flagShipDC;
            this.m_guildItemStore = guildItemStore;
            // The basic context is assigned to the base field as the client subtype, which is what
            // GetLBStaticBasicCtx casts back to.
            base.m_lbCompBasicCtx = new LogicBlockShipCompStaticBasicCtxClient(this);
            base.m_lbCaptain = new LogicBlockShipCompStaticCaptain();
            this.m_lbCompWeaponEquip = new LogicBlockShipCompStaticWeaponEquipClient4FlagShip();
            this.m_lbCompWeaponEquipSetup = new LogicBlockShipCompWeaponEquipSetupClient4FlagShip();
            this.m_lbCompWeaponEquipSetupEnv = new LogicBlockShipCompWeaponEquipSetupEnv4FlagShip();
            this.m_lbCompFlagShipBasicInfo = new LogicBlockFlagShipCompStaticBasicInfo();
            // The non-caching properties component gets null as its provider argument at its
            // Initialize call, whereas the player and hired-captain ships pass one tech buff
            // container there.
            base.m_lbCompPropertiesCalc = new LogicBlockShipCompStaticPropertiesCalcNoCache();
            this.m_lbCompResouce = new LogicBlockShipCompStaticResource();
            // Initialize calls start only after every component exists, so each component is
            // handed a ship whose component fields are already filled.
            base.m_lbCaptain.Initialize(this, captain);
            this.m_lbCompWeaponEquip.Initialize(this);
            this.m_lbCompWeaponEquipSetup.Initialize(this);
            this.m_lbCompWeaponEquipSetupEnv.Initialize(this);
            base.m_lbCompPropertiesCalc.Initialize(this, null);
            this.m_lbCompResouce.Initialize(this);
            this.m_lbCompFlagShipBasicInfo.Initialize(this);
            // PostInitialize runs only after every Initialize call in this constructor has
            // returned.
            base.m_lbCaptain.PostInitialize();
            this.m_lbCompWeaponEquip.PostInitialize();
            this.m_lbCompWeaponEquipSetupEnv.PostInitialize();
            base.m_lbCompPropertiesCalc.PostInitialize();
            this.m_lbCompFlagShipBasicInfo.PostInitialize();
        }

        public override ILBBuffFactory GetBufFactory()
        {
            return LBBuffFactoryClient.Instance;
        }

        public LogicBlockShipCompStaticBasicCtxClient GetLBStaticBasicCtx()
        {
            // The constructor stores a LogicBlockShipCompStaticBasicCtxClient here, so the cast
            // returns it; `as` would give null, not an exception, for any other type.
            return base.m_lbCompBasicCtx as LogicBlockShipCompStaticBasicCtxClient;
        }

        public override LogicBlockShipCompStaticResource GetLBResouce()
        {
            return this.m_lbCompResouce;
        }

        public override DateTime GetUnpackTime()
        {
            return this.m_shipDC.GetUnpackTime();
        }

        public override float GetDefaultAroundRadius(ILBSpaceTarget target)
        {
            // Returns 0 for every target, whatever is passed in.
            return 0;
        }

        public LogicBlockFlagShipCompStaticBasicInfo GetLBFlagShipBasicInfo()
        {
            return this.m_lbCompFlagShipBasicInfo;
        }

        public ulong GetInstanceId()
        {
            return this.m_shipDC.GetInstanceId();
        }

        public LogicBlockShipCompWeaponEquipSetupBase GetLBWeaponEquipSetup()
        {
            return this.m_lbCompWeaponEquipSetup;
        }

        public LogicBlockShipCompWeaponEquipSetupEnv4FlagShip GetLBWeaponEquipSetupEnv()
        {
            return this.m_lbCompWeaponEquipSetupEnv;
        }

        public IGuildItemStoreItemOperationBase GetGuildItemStore()
        {
            return this.m_guildItemStore;
        }
    }
}
