using System;
using System.Collections.Generic;
#if PROC_CLI
using EllaLio.DeviceProxy;
using EllaLio.CombatUI;
#endif
using EllaLio.ConfigData;
using System.Runtime.CompilerServices;
using EllaLio.ProjectX.Protocol;
using UnityEngine;
#if PROC_CLI
using EllaLio.Utils.HandleBasedResManager;
#endif

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockShipCompBufContainerClient : LogicBlockShipCompBufContainerBase, ILBBufOwner
    {
        // For View
        protected List<List<LBShipFightBuf>> m_shipFightBufViewList;

        protected bool m_isPostInitializeEnd;

        public LogicBlockShipCompBufContainerClient()
        {
            m_shipFightBufViewList = new List<List<LBShipFightBuf>>();
        }

        public override bool Initialize(ILBInSpaceShip ownerShip, List<int> staticBufList = null, List<object> fightBufList = null)
        {
            bool r = base.Initialize(ownerShip, staticBufList, fightBufList);

            // For View
            for (int i = 0; i < 8; ++i)
            {
                m_shipFightBufViewList.Add(new List<LBShipFightBuf>());
            }

            return r;
        }

        public override bool PostInitialize()
        {
            if (m_initStaticBufList != null)
            {
                foreach (int bufId in m_initStaticBufList)
                {
                    LBBufBase buf = m_ownerShip.GetBufFactory().CreateBuf(bufId, 0);
                    m_shipStaticBufList.Add(buf);
                    m_bufContainer.AttachBuf(buf, null, m_ownerShip.GetSpaceCtx().GetCurrTime());
                }
            }

            if (m_initDynamicBufList != null)
            {
                foreach (object bufObj in m_initDynamicBufList)
                {
                    ProBufInfo bufInfo = bufObj as ProBufInfo;
                    if (bufInfo != null)
                    {
                        LBBufBase buf = m_ownerShip.GetBufFactory().CreateBuf(bufInfo.ConfigId, bufInfo.InstanceId);
                        ILBSpaceTarget source = m_ownerShip.GetSpaceCtx().GetSpaceTargetById(bufInfo.SrcTargetId);
                        m_bufContainer.AttachBuf(buf, source, m_ownerShip.GetSpaceCtx().GetCurrTime(),
                            bufInfo.LifeEndTime, null, bufInfo.InstanceParam);
                    }
                }
            }

            m_isPostInitializeEnd = true;

            return base.PostInitialize();
        }

        public List<LBShipFightBuf> GetAllFightBufByType(ShipFightBufType fightBufType, bool isEnhance, BufType bufType)
        {
            List<LBShipFightBuf> retList = new List<LBShipFightBuf>();
            List<LBShipFightBuf> bufList = GetFightBufList(fightBufType, isEnhance);
            foreach (LBShipFightBuf buf in bufList)
            {
                if (buf.GetBufType() == bufType)
                {
                    retList.Add(buf);
                }
            }

            return retList;
        }

        public List<LBShipFightBuf> GetFightBufViewList(ShipFightBufType fightBufType, bool isEnhance)
        {
            int index = GetIndexByFightBufType(fightBufType, isEnhance);
            return m_shipFightBufViewList[index];
        }

        public bool IsAnyFightBufExist2View()
        {
            foreach (List<LBShipFightBuf> list in this.m_shipFightBufViewList)
            {
                if (list.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        public IEnumerable<LBShipFightBuf> GetAllFightBufViewList()
        {
            foreach (List<LBShipFightBuf> bufListInType in m_shipFightBufViewList)
            {
                foreach (LBShipFightBuf buf in bufListInType)
                {
                    yield return buf;
                }
            }
        }

        public IEnumerable<LBBufBase> GetBufListByBufType(BufType type)
        {
            List<LBBufBase>.Enumerator enumerator = this.m_bufContainer.GetBufList().GetEnumerator();
            LBBufBase current;
            while (enumerator.MoveNext())
            {
                current = enumerator.Current;
                if (current.GetConfInfo().Type == type)
                {
                    yield return current;
                }
            }
        }

        public void OnSyncEventAttachBufInSpace(LBBufBase buf, ILBSpaceTarget bufSrc, uint lifeEndTime = 0, float bufInstanceParam = 0)
        {
            if (buf.InstanceId > 0)
            {
                if (m_bufContainer.GetBufByInstanceId(buf.InstanceId) != null)
                {
                    return;
                }
            }

            if (bufSrc != null)
            {
                if (buf.IsDebuf() && bufSrc.GetObjectId() != m_ownerShip.GetObjectId())
                {
                    FireEventOnAttachDebufByTarget(bufSrc);
                }
            }

            // Wormhole Env
            if (buf.TestBufGamePlayFlag(BufGamePlayFlag.BufGamePlayFlag_WormholeEnv))
            {
                bool isEnterFirst = false;
                foreach (LBBufBase b in m_bufContainer.GetBufList())
                {
                    if (b.TestBufGamePlayFlag(BufGamePlayFlag.BufGamePlayFlag_WormholeEnv) &&
                        b.GetContinueBuf() == buf.ConfId)
                    {
                        isEnterFirst = true;
                        break;
                    }
                }

                if (this.EventOnAttachBufFromWormhole != null)
                {
                    this.EventOnAttachBufFromWormhole(buf, isEnterFirst);
                }
            }

            m_bufContainer.AttachBuf(buf, bufSrc, m_ownerShip.GetSpaceCtx().GetCurrTime(),
                lifeEndTime, null, bufInstanceParam);

            FireEventOnAttachBuf(buf);
        }

        public void OnSyncEventDetachBuf(ulong bufId)
        {
            m_bufContainer.DetachBufInSpace(bufId, false, false);
        }

        public LBBufBase GetLBBuffByInstanceId(ulong instanceId)
        {
            return m_bufContainer.GetBufByInstanceId(instanceId);
        }

        public bool HasAnyBoosterBuff()
        {
            List<LBShipFightBuf> moveBufList = GetFightBufList(ShipFightBufType.ShipFightBufType_Move, true);
            foreach (LBShipFightBuf buf in moveBufList)
            {
                if (buf.GetConfInfo().GamePlayFlag == 4)
                {
                    return true;
                }
            }

            return false;
        }

        protected override ILBBufOwner GetBufOwner()
        {
            return this;
        }

        void ILBBufOwner.OnAttachBuf(LBBufBase buf, ILBBufSource source, object param)
        {
            if (buf.IsShipFightBuf())
            {
                List<LBShipFightBuf> allBufList = GetFightBufList(buf.GetConfInfo().FightBufType,
                    buf.IsEnhance());
                if (allBufList != null)
                {
                    allBufList.Add(buf as LBShipFightBuf);
                }

                List<LBShipFightBuf> viewBufList = GetFightBufViewList(buf.GetConfInfo().FightBufType,
                    buf.IsEnhance());
                if (!buf.GetConfInfo().NotDisplayOnBufInfoPanel)
                {
                    viewBufList.Add(buf as LBShipFightBuf);
                }
            }

            if (m_isPostInitializeEnd && EventOnAttachBuf != null)
            {
                EventOnAttachBuf(buf, source);
            }
        }

        void ILBBufOwner.OnDetachBuf(LBBufBase buf, bool isLifeEnd, object param)
        {
            if (buf.IsShipFightBuf())
            {
                List<LBShipFightBuf> allBufList = GetFightBufList(buf.GetConfInfo().FightBufType,
                    buf.IsEnhance());
                if (allBufList != null)
                {
                    allBufList.Remove(buf as LBShipFightBuf);
                }

                List<LBShipFightBuf> viewBufList = GetFightBufViewList(buf.GetConfInfo().FightBufType,
                    buf.IsEnhance());
                if (!buf.GetConfInfo().NotDisplayOnBufInfoPanel)
                {
                    viewBufList.Remove(buf as LBShipFightBuf);
                }
            }

            if (m_isPostInitializeEnd && EventOnDetachBuf != null)
            {
                EventOnDetachBuf(buf);
            }
        }

        #region Callback

        public event Action<LBBufBase, ILBBufSource> EventOnAttachBuf;

        public event Action<LBBufBase> EventOnDetachBuf;

        public event Action<LBBufBase, bool> EventOnAttachBufFromWormhole;

        #endregion
    }
}
