/*
 * Builds a client-side static player ship, whose logic-block components are all created, then
 * initialized with this ship, then post-initialized inside the constructor. The player context
 * supplies the tech buff container for property calculation, as well as the item store and
 * instance id allocator for the ship's own item store component. The getters return those
 * component instances. CreateFakeStaticShip hands this ship and the same player buff container to
 * a new LBFakeStaticPlayerShipClient.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using UnityEngine;
using EllaLio.PropertiesCalculater;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    public class LBStaticPlayerShipClient : LBStaticShipClientBase, ILBStaticPlayerShip
    {
        protected LogicBlockShipCompItemStoreClient m_lbCompItemStore;
        protected LogicBlockShipCompWeaponEquipSetupClient4PlayerShip m_lbCompWeaponEquipSetup;
        protected LogicBlockShipCompWeaponEquipSetupEnv4PlayerShip m_lbCompWeaponEquipSetupEnv;
        /// <summary>
        /// Declared with the shared ammo-setup type, while the constructor stores a
        /// LogicBlockShipCompWeaponAmmoSetup4PlayerShipClient in it.
        /// </summary>
        protected LogicBlockShipCompWeaponAmmoSetup4PlayerShip m_lbCompWeaponAmmoSetup;
        protected LogicBlockShipCompStaticResource m_lbCompResouce;

        protected IStaticPlayerShipDataContainer m_shipDC;
        /// <summary>
        /// Kept so that CreateFakeStaticShip can fetch the tech buff container again and
        /// GetLBPlayerContext can return it.
        /// </summary>
        protected ILBPlayerContext m_playerContext;

        public LBStaticPlayerShipClient(IStaticPlayerShipDataContainer playerShipDC, ILBPlayerContext playerCtx,int hangarIndex, ILBShipCaptain captain)
            : base(playerShipDC, hangarIndex, captain)
        {
            this.m_playerContext = playerCtx;
            this.m_shipDC = playerShipDC;
            base.m_lbCompBasicCtx = new LogicBlockShipCompStaticBasicCtxClient(this);

            base.m_lbCaptain = new LogicBlockShipCompStaticCaptain();
            this.m_lbCompWeaponEquip = new LogicBlockShipCompStaticWeaponEquipClient4PlayerShip();
            this.m_lbCompWeaponEquipSetup = new LogicBlockShipCompWeaponEquipSetupClient4PlayerShip();
            this.m_lbCompWeaponAmmoSetup = new LogicBlockShipCompWeaponAmmoSetup4PlayerShipClient();
            this.m_lbCompWeaponEquipSetupEnv = new LogicBlockShipCompWeaponEquipSetupEnv4PlayerShip();
            base.m_lbCompPropertiesCalc = new LogicBlockShipCompStaticPropertiesCalcNoCache();
            this.m_lbCompItemStore = new LogicBlockShipCompItemStoreClient();
            this.m_lbCompResouce = new LogicBlockShipCompStaticResource();

            // Initialize calls begin only after every component field has been assigned, so a
            // component handed this ship finds the other fields already set.
            base.m_lbCaptain.Initialize(this, captain);
            this.m_lbCompWeaponEquip.Initialize(this);
            this.m_lbCompWeaponEquipSetup.Initialize(this);
            this.m_lbCompWeaponAmmoSetup.Initialize(this);
            this.m_lbCompWeaponEquipSetupEnv.Initialize(this);
            // The player's tech buff container is the one extra provider; the same container is
            // passed on to the fake ship in CreateFakeStaticShip.
            List<IPropertiesProvider> providers = new List<IPropertiesProvider>() { playerCtx.GetLBTech().GetBufContainerForPlayer() };
            base.m_lbCompPropertiesCalc.Initialize(this, providers);
            // Ties the ship's item store component to the player's item store and to the player's
            // instance id allocator.
            this.m_lbCompItemStore.Initialize(this, playerCtx.GetLBItemStore(), playerCtx.GetInstanceIdAllocator());
            this.m_lbCompResouce.Initialize(this);

            // This pass runs only after every Initialize call above has returned.
            base.m_lbCaptain.PostInitialize();
            this.m_lbCompWeaponEquip.PostInitialize();
            this.m_lbCompWeaponEquipSetupEnv.PostInitialize();
            base.m_lbCompPropertiesCalc.PostInitialize();
            this.m_lbCompItemStore.PostInitialize();
        }

        public override ILBBuffFactory GetBufFactory()
        {
            return LBBuffFactoryClient.Instance;
        }

        public LogicBlockShipCompStaticBasicCtxClient GetLBStaticBasicCtx()
        {
            return base.m_lbCompBasicCtx as LogicBlockShipCompStaticBasicCtxClient;
        }

        public override LogicBlockShipCompStaticResource GetLBResouce()
        {
            return this.m_lbCompResouce;
        }

        public ILBFakeStaticShipClient CreateFakeStaticShip()
        {
            // Builds a new fake ship on every call, so callers get separate instances each time.
            return new LBFakeStaticPlayerShipClient(this,this.m_playerContext.GetLBTech().GetBufContainerForPlayer());
        }

        public override DateTime GetUnpackTime()
        {
            return this.m_shipDC.GetUnpackTime();
        }

        public override float GetDefaultAroundRadius(ILBSpaceTarget target)
        {
            return 0;
        }

        /// <summary>
        /// Overrides the base accessor to expose the client item store component created in the
        /// constructor.
        /// </summary>
        public override LogicBlockShipCompItemStoreBase GetLBShipItemStore()
        {
            return this.m_lbCompItemStore;
        }

        public ulong GetInstanceId()
        {
            return this.m_shipDC.GetInstanceId();
        }

        public LogicBlockShipCompWeaponEquipSetupBase GetLBWeaponEquipSetup()
        {
            return this.m_lbCompWeaponEquipSetup;
        }

        public LogicBlockShipCompWeaponEquipSetupEnv4PlayerShip GetLBWeaponEquipSetupEnv()
        {
            return this.m_lbCompWeaponEquipSetupEnv;
        }

        public LogicBlockShipCompWeaponAmmoSetup4PlayerShip GetLBWeaponAmmoSetup()
        {
            return this.m_lbCompWeaponAmmoSetup;
        }

        public ILBPlayerContext GetLBPlayerContext()
        {
            return this.m_playerContext;
        }
    }
}
