/*
 * Builds a client-side static ship for a hired captain on top of LBStaticHiredCaptainShipBase. The
 * constructor creates its components, initializes them against this ship and the player context,
 * then runs a PostInitialize pass. The properties calculator takes the player's hired-captain tech
 * buff container as its only provider.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using UnityEngine;
using EllaLio.PropertiesCalculater;

namespace EllaLio.ProjectX.Common.Client
{
    public class LBStaticHiredCaptainShipClient : LBStaticHiredCaptainShipBase
    {
        protected LogicBlockShipCompStaticResource m_lbCompResouce;

        public LBStaticHiredCaptainShipClient(IStaticHiredCaptainShipDataContainer dc, ILBShipCaptain captain, ILBPlayerContext playerCtx)
            :base(dc, captain, playerCtx)
        {
            base.m_lbCompBasicCtx = new LogicBlockShipCompStaticBasicCtxClient(this);

            base.m_lbCaptain = new LogicBlockShipCompStaticCaptain();
            base.m_lbCompPropertiesCalc = new LogicBlockShipCompStaticPropertiesCalcNoCache();
            this.m_lbCompWeaponEquip = new LogicBlockShipCompStaticWeaponEquipClient();
            base.m_lbCompItemStore = new LogicBlockShipCompItemStoreClient();
            this.m_lbCompResouce = new LogicBlockShipCompStaticResource();

            base.m_lbCaptain.Initialize(this, captain);
            // A single-entry list, so the properties calculator sees only this tech buff container
            // as an extra provider.
            List<IPropertiesProvider> providers = new List<IPropertiesProvider>() { playerCtx.GetLBTech().GetBufContainerForHiredCaptain() };
            base.m_lbCompPropertiesCalc.Initialize(this, providers);
            this.m_lbCompWeaponEquip.Initialize(this);
            // The ship's item store component works against the player's item store and takes its
            // instance id allocator from the same player context.
            m_lbCompItemStore.Initialize(this, playerCtx.GetLBItemStore(), playerCtx.GetInstanceIdAllocator());
            this.m_lbCompResouce.Initialize(this);

            // This pass starts only after every Initialize call above has returned.
            base.m_lbCaptain.PostInitialize();
            base.m_lbCompPropertiesCalc.PostInitialize();
            this.m_lbCompWeaponEquip.PostInitialize();
            m_lbCompItemStore.PostInitialize();
        }


        public LogicBlockShipCompStaticBasicCtxClient GetLBStaticBasicCtx()
        {
            return base.m_lbCompBasicCtx as LogicBlockShipCompStaticBasicCtxClient;
        }

        public LogicBlockShipCompStaticResource GetLBResouce()
        {
            return this.m_lbCompResouce;
        }
    }
}
