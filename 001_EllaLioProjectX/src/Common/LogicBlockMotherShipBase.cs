/*
 * Validates and times mothership redeploys to another solar system and station for one player.
 * Each Check method tests one stage (start, item speed-up, paid speed-up to the end, confirm,
 * cancel) and reports a negative error code on failure without changing any state. The Update
 * methods write location and redeploy info through the mothership data container. A redeploy
 * counts as in progress exactly when that container returns non-null redeploy info. Initialize
 * must run first, since it caches the player context, the container and the item store, plus the
 * two configured constants that drive charging time and real-money cost.
 */
using EllaLio.ZendaNex.Runtime.PureArk;
using EllaLio.ConfigData;
using System;
using System.Linq;

namespace EllaLio.ProjectX.Common
{
    [PureArkObject(typeof(ILBPlayerContext))]
    public class LogicBlockMotherShipBase
    {
        /// <summary>
        /// Configured charging time per unit of jump distance, read in Initialize.
        /// CalcRedployChargingTime multiplies it by the distance.
        /// </summary>
        protected int m_motherShipSingleSolarSystemSpainTime;

        /// <summary>
        /// Configured number of seconds of remaining charge that one unit of real money buys. It is
        /// the divisor in CalcRedeploySpeedUp2EndCost.
        /// </summary>
        protected int m_motherShipPerRealMonyCostTime;


        /// <summary>
        /// Lower bound on the charging time that CalcRedployChargingTime returns, so even a zero
        /// distance or a full tech reduction yields 2.
        /// </summary>
        const int MotherShipRedployTimeMin = 2;

        /// <summary>
        /// 跳转中不可操作
        /// 目标不可以是当前星系
        /// </summary>
        /// <param name="solarSystemId"></param>
        /// <param name="spaceStationId"></param>
        /// <param name="isNeedRemoteCheck"></param>
        /// <param name="errCode"></param>
        /// <returns>YES/NO</returns>
        public bool CheckRedeployStart(int solarSystemId, int spaceStationId, out bool isNeedRemoteCheck,
            out int errCode)
        {
            errCode = 0;
            isNeedRemoteCheck = false;
            // Only one redeploy may run at a time, so an existing redeploy blocks a new start.
            if (IsRedeploing())
            {
                errCode = -1450;
                return false;
            }

            // The current location is rejected only when both system and station match. Another
            // station in the same system passes.
            if (solarSystemId == GetSolarSystemId() && spaceStationId == GetSpaceStationId())
            {
                errCode = -1459;
                return false;
            }

            // isNeedRemoteCheck was set false above, so it ends true only if the destination
            // system has player sovereignty and every later check passes.
            return CheckRedployDestValid(solarSystemId, spaceStationId, ref isNeedRemoteCheck, out errCode);
        }

        /// <summary>
        /// 检查要传过去的目的地是否是有效的
        /// 比如没有航行权限
        /// 开启玩家主权的星系需要服务器处理
        /// </summary>
        /// <param name="solarSystemId"></param>
        /// <param name="spaceStationId"></param>
        /// <param name="isNeedRemoteCheck"></param>
        /// <param name="errCode"></param>
        /// <returns></returns>
        protected bool CheckRedployDestValid(int solarSystemId, int spaceStationId, ref bool isNeedRemoteCheck,
            out int errCode)
        {
            errCode = 0;
            // Destination checks run in this order: the system exists in the GDB, the security
            // level, the sovereignty flag, the station exists in that system, and faction
            // permission to deploy a mothership there. The first failure decides errCode.
            var solarSystemInfo = m_playerCtx.GetGDBHelper().GetGDBSolarSystemInfo(solarSystemId);
            if (solarSystemInfo == null)
            {
                errCode = -1451; //GDB中找不到对应SolarSystemId
                return false;
            }

            //检查低安全星系
            float sceurity = CommonLogicUtil.GetSolarSystemSecurityLevel(solarSystemId, solarSystemInfo);
            //取0.01是因为近似为0
            if (sceurity < 0.01)
            {
                // In a system whose security is effectively zero, characters below the configured
                // PVP minimum level cannot redeploy.
                int checkLevel = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_PVPTargetPlayerLevelMin).Value;
                var lb = m_playerCtx.GetLBCharacter();
                if (lb.GetLevel() < checkLevel)
                {
                    errCode = (int) ErrorCodes.ErrorCheckMSJumpFail4LowSolarSystemSec;
                    return false;
                }
            }

            //检查玩家主权
            if (solarSystemInfo.EditorChannelInfo.EnablePlayerSovereignty)
            {
                // This only flags the need for a server check. Failures below reset it to false,
                // so a rejected destination never asks for one.
                isNeedRemoteCheck = true;
            }

            var spaceStationInfo = m_playerCtx.GetGDBHelper().GetGDBSpaceStationInfo(solarSystemInfo, spaceStationId);
            if (spaceStationInfo == null)
            {
                errCode = -1452;
                isNeedRemoteCheck = false;
                return false;
            }

            // Permission depends on the owning faction of the station and the DeployMS operation
            // type.
            if (!m_playerCtx.GetLBCharacterFaction().CheckStationOpPermissionByFaction(spaceStationInfo.FactionId,
                StationOpPermissionType.DeployMS))
            {
                errCode = -1453;
                isNeedRemoteCheck = false;
                return false;
            }

            return true;
        }

        public bool CheckRedeploySpeedUp(int itemId, int count, out DateTime newEndTime, out int errCode)
        {
            // MaxValue is the output on every failure path, and only success overwrites it.
            newEndTime = DateTime.MaxValue;

            errCode = 0;
            if (!IsRedeploing())
            {
                errCode = -1456;
                return false;
            }


            // Speed-ups need charging to still be running. Once the end time is reached there is
            // nothing left to shorten.
            if (GetRedeployChargingEndTime() <= m_playerCtx.GetCurrServerTime())
            {
                errCode = -1454;
                return false;
            }

            if (count <= 0)
            {
                errCode = -1463;
                return false;
            }

            var confItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(itemId);
            if (confItemInfo == null || confItemInfo.NormalItemType != NormalItemType.NormalItemType_MSRedeploySpeedUp)
            {
                errCode = -1458;
                return false;
            }

            // The items must be held in the mothership store, counted under the normal store item
            // type.
            var returnCount = m_lbItemStore.GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, itemId);
            if (count > returnCount)
            {
                errCode = -1457;
                return false;
            }

            // Example: an item whose config Param is 600, used with count 3, gives 1800 and moves
            // the end time 1800 seconds earlier. The result is not clamped to the current server
            // time.
            int totalSpeedUpTime = CalcRedploySpeedUpTime(itemId, count);

            var oldEndTime = GetRedeployChargingEndTime();
            newEndTime = oldEndTime.AddSeconds(-1 * totalSpeedUpTime);
            return true;
        }

        public bool CheckRedeploySpeedUp2End(out int realMoneyCost, out int errCode)
        {
            // Int32.MaxValue is reported when the check fails before the cost is computed.
            realMoneyCost = Int32.MaxValue;
            errCode = 0;

            if (!IsRedeploing())
            {
                errCode = -1456;
                return false;
            }

            if (GetRedeployChargingEndTime() <= m_playerCtx.GetCurrServerTime())
            {
                errCode = -1454;
                return false;
            }

            realMoneyCost = CalcRedeploySpeedUp2EndCost();
            // The cost is cast to ulong to compare it with the character's real money balance.
            if ((ulong) realMoneyCost > m_playerCtx.GetLBCharacter().GetRealMoney())
            {
                errCode = -1460;
                return false;
            }

            return true;
        }

        /// <summary>
        /// isNeedRemoteCheck 当目标星系开启玩家主权时, 需要服务器验证
        /// </summary>
        /// <param name="isNeedRemoteCheck"></param>
        /// <param name="errCode"></param>
        /// <returns></returns>
        public bool CheckRedeployConfirm(out bool isNeedRemoteCheck, out int errCode)
        {
            errCode = 0;
            isNeedRemoteCheck = false;


            var redeployInfo = m_dc.GetRedeployInfo();
            if (!IsRedeploing())
            {
                errCode = -1456;
                return false;
            }

            // Confirming requires the character to be staying with the mothership and charging to
            // have finished.
            if (!m_playerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                errCode = -1462;
                return false;
            }

            if (GetRedeployChargingEndTime() > m_playerCtx.GetCurrServerTime())
            {
                errCode = -1461;
                return false;
            }

            // Crossing into a different starfield is allowed only when every delegate mission is
            // Complete, Cancel or CancelByPlayer. If either starfield lookup is null, the mission
            // check is skipped.
            int destSolarSystemId = m_dc.GetRedeployInfo().m_redeployDestSolarsystemId;
            var gdbDestStarS = ConfigDataHelper.GDBDataLoader.GetOwnerStarfieldBySolarSystemId(destSolarSystemId);
            int solarSystemId = m_playerCtx.GetLBCharacter().GetSolarSystemId();
            var gdbStarS = ConfigDataHelper.GDBDataLoader.GetOwnerStarfieldBySolarSystemId(solarSystemId);
            if (gdbDestStarS != null && gdbStarS != null && gdbDestStarS.Id != gdbStarS.Id)
            {
                //如果跨星域检查任务是否完成
                var mlList = m_playerCtx.GetLBDelegateMission().GetMissionList();
                foreach (var mission in mlList)
                {
                    var state = mission.GetState();
                    if (state != DelegateMissionState.Complete && state != DelegateMissionState.Cancel &&
                        state != DelegateMissionState.CancelByPlayer)
                    {
                        errCode = -1455;
                        return false;
                    }
                }
            }

            // The destination is validated again at confirm time with the same rules as at start,
            // which also decides isNeedRemoteCheck.
            return CheckRedployDestValid(redeployInfo.m_redeployDestSolarsystemId,
                redeployInfo.m_redeployDestStationId, ref isNeedRemoteCheck, out errCode);
        }

        public bool CheckRedeployCancle(out int errCode)
        {
            errCode = 0;
            if (!IsRedeploing())
            {
                errCode = -1456;
                return false;
            }

            return true;
        }

        public int GetSolarSystemId()
        {
            return m_dc.GetSolarSystemId();
        }

        public int GetSpaceStationId()
        {
            return m_dc.GetSpaceStationId();
        }

        public MSRedeployInfo GetRedeployInfo()
        {
            return m_dc.GetRedeployInfo();
        }

        public DateTime GetRedeployStartTime()
        {
            if (IsRedeploing())
            {
                return m_dc.GetRedeployInfo().m_redeployStartTime;
            }

            // MaxValue stands for no redeploy, so a comparison such as end time <= server time is
            // never true for it.
            return DateTime.MaxValue;
        }

        public DateTime GetRedeployChargingEndTime()
        {
            if (IsRedeploing())
            {
                return m_dc.GetRedeployInfo().m_redeployChargingEndTime;
            }

            return DateTime.MaxValue;
        }


        public void UpdateSolarSystemId(int solarSystemId)
        {
            m_dc.UpdateSolarSystemId(solarSystemId);
        }

        public void UpdateSpaceStationId(int spaceStationId)
        {
            m_dc.UpdateSpaceStationId(spaceStationId);
        }

        public void UpdateRedeployInfo(MSRedeployInfo info)
        {
            m_dc.UpdateRedeployInfo(info);
        }

        /// <summary>
        /// (int)Math.Ceiling(1.0 * timespan.totalsecond / secondperblock)
        /// </summary>
        /// <returns></returns>
        public int CalcRedeploySpeedUp2EndCost()
        {
            // Example: with 250 seconds of charge left and 60 seconds per unit, 250/60 ≈ 4.17
            // rounds up to a cost of 5. Any partial block costs a full unit.
            var redployChargigEndTime = GetRedeployChargingEndTime();
            var timespan = redployChargigEndTime - m_playerCtx.GetCurrServerTime();

            var timespanSecond = timespan.TotalSeconds;
            return (int) Math.Ceiling(timespanSecond / m_motherShipPerRealMonyCostTime);
        }


        protected int CalcRedploySpeedUpTime(int itemId, int count)
        {
            // Total seconds removed is the item's config Param times the count used.
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(itemId).Param * count;
        }

        /// <summary>
        /// 计算跃迁时间
        /// </summary>
        /// <param name="jumpDistance"></param>
        /// <returns></returns>
        public int CalcRedployChargingTime(int jumpDistance)
        {
            // The tech property MothershipJumpTime acts as a fractional reduction of the charging
            // time.
            var techMsJumpTime = m_playerCtx.GetLBTech().
                GetPropertiesCalculater().CalcPropertiesById(PropertyID.MothershipJumpTime);

            // Example: distance 3, a per-distance time of 100 and a 0.2 tech reduction give
            // 3*100*0.8 = 240. The cast truncates, and results below 2 are raised to 2.
            return Math.Max(MotherShipRedployTimeMin,
                (int) (jumpDistance * m_motherShipSingleSolarSystemSpainTime * (1d - techMsJumpTime)));
        }


        /// <summary>
        /// 当前是否目标转换状态
        /// </summary>
        /// <returns></returns>
        public bool IsRedeploing()
        {
            // The presence of redeploy info in the container is the single signal that every check
            // and getter here uses.
            return m_dc.GetRedeployInfo() != null;
        }


        protected ILBPlayerContext m_playerCtx;

        protected IMotherShipBasicDataContainer m_dc;

        protected LogicBlockItemStoreBase m_lbItemStore;

        public LogicBlockMotherShipBase()
        {
        }

        /// <summary>
        /// Must be called before any other method. The two config constants are read once here and
        /// not refreshed.
        /// </summary>
        public bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_playerCtx = lbPlayerCtx;

            m_dc = lbPlayerCtx.GetMotherShipBasicDC();
            m_lbItemStore = m_playerCtx.GetLBItemStore();

            m_motherShipSingleSolarSystemSpainTime =
             ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(
                 (int)ConfigableConstId.ConfigableConstId_MotherShipSingleSolarSystemSpainTime).Value;
            m_motherShipPerRealMonyCostTime =
             ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(
                 (int)ConfigableConstId.ConfigableConstId_MotherShipPerRealMonyCostTime).Value;
            return true;
        }
    }
}
