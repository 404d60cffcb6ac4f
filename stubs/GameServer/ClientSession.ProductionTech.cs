// Stand-in for the game server: the character's tech upgrades (the mother ship's tech panel).
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   TechUpgradeStartReq -> TechUpgradeStartAck: by the client's own check
    ///       (LogicBlockTechBase.CheckTechUpgradeStart, its order and codes): one upgrade at a
    ///       time -1420, the level row and the next level -1422, the player level -1423, the
    ///       depended techs -1424, a captain -1421, then the costs (items -1425, currency -1426).
    ///       The costs leave the store (the client takes the same on the ack); the upgrade runs
    ///       the level's TimeCost (no captain or property bonus: a factor of 1).
    ///   TechUpgradeSpeedUpReq -> TechUpgradeSpeedUpAck: a running upgrade (else -1428) and held
    ///       speed-up items (NormalItemType_TechSpeedUp, else -1429) take Param seconds an item
    ///       off its end; the items leave the store (the client removes the same).
    ///   TechUpgradeCancelReq -> TechUpgradeCancelAck: a running upgrade (else -1431) stops;
    ///       ConfigableConst 57 percent of its costs go back (the item and currency updates).
    ///   TechUpgradeSpeedUpByRealMoneyReq -> TechUpgradeSpeedUpByRealMoneyAck: by the client's
    ///       CheckTechUpgradeSpeedUpByRealMoney: a running upgrade (else -1428), the time left's
    ///       price (ConfigableConst 58 seconds a unit, rounded up) in real money (else -1430);
    ///       the money goes and the upgrade ends now (the next tick's TechUpgradeNtf).
    ///   TechUpgradeByRealMoneyReq -> TechUpgradeByRealMoneyAck: by the client's
    ///       CheckTechUpgradeByRealMoney: the next level of the tech (-1422), the player level
    ///       (-1423), the depended techs (-1424), its price (LogicBlockTechBase.
    ///       CalcTechUpgradeByRealMoneyCost: the costs' and the time's worth) in real money
    ///       (-1427). The money goes and the tech has the level now (TechUpgradeNtf before the
    ///       ack: the client reads the level when the ack comes).
    ///   Each tick: an upgrade past its end time gives the tech its level (TechUpgradeNtf).
    /// </summary>
    public partial class ClientSession
    {
        private bool HandleProductionTech(PlayerCharacter character, object msg, DateTime now)
        {
            if (msg is TechUpgradeStartReq start)
            {
                OnTechUpgradeStartReq(character, start, now);
                return true;
            }
            if (msg is TechUpgradeSpeedUpReq speedUp)
            {
                var upgrade = character.TechUpgrade;
                var item = ProductionRows<ConfigDataNormalItemInfo>("ConfigDataNormalItemInfo.asset").Find(r => r.ID == speedUp.SpeedUpItemId);
                var ack = new TechUpgradeSpeedUpAck { UseItemId = speedUp.SpeedUpItemId, UseItemCount = speedUp.SpeedUpItemCount };
                if (upgrade == null || upgrade.m_id != speedUp.TechId || upgrade.m_endTime < now)
                {
                    ack.Result = -1428;
                }
                else if (speedUp.SpeedUpItemCount <= 0 || character.GetItemCount(StoreItemType.StoreItemType_Normal, speedUp.SpeedUpItemId) < speedUp.SpeedUpItemCount
                    || item == null || item.NormalItemType != NormalItemType.NormalItemType_TechSpeedUp)
                {
                    ack.Result = -1429;
                }
                else
                {
                    character.ChangeItemCount(StoreItemType.StoreItemType_Normal, speedUp.SpeedUpItemId, -speedUp.SpeedUpItemCount);
                    upgrade.m_endTime = upgrade.m_endTime.AddSeconds(-item.Param * speedUp.SpeedUpItemCount);
                    character.TechVersion++;
                    ack.UpgradingTech = CommonLogicUtil.Convert2ProTechUpgradeInfo(upgrade);
                }
                m_log(string.Format("{0}: TechUpgradeSpeedUpReq tech {1} item {2} x{3} -> {4}{5}", m_name, speedUp.TechId, speedUp.SpeedUpItemId, speedUp.SpeedUpItemCount, ack.Result,
                    ack.Result == 0 ? string.Format(", ends in {0:0} s", Math.Max(0, (upgrade.m_endTime - now).TotalSeconds)) : ""));
                Send(ack);
                return true;
            }
            if (msg is TechUpgradeCancelReq cancel)
            {
                var upgrade = character.TechUpgrade;
                var ack = new TechUpgradeCancelAck { TechId = cancel.TechId };
                ack.Result = upgrade == null || upgrade.m_id != cancel.TechId || upgrade.m_endTime < now ? -1431 : 0;
                if (ack.Result == 0)
                {
                    var percent = ConfigConstants.Load(m_settings.FindDataRoot(), m_log).Get(ConfigableConstId.ConfigableConstId_TechUpgradeCancelCostReturnPercent);
                    foreach (var cost in upgrade.m_costList)
                    {
                        if (cost.CostType == CostType.CostType_Item)
                        {
                            ack.UpdateItemList.AddRange(character.ChangeItemCount((StoreItemType)cost.P1, cost.P2, cost.P3 * percent / 100));
                        }
                        else if (cost.CostType == CostType.CostType_Currency)
                        {
                            var change = (long)cost.P2 * percent / 100;
                            var amount = character.ChangeCurrency((CurrencyType)cost.P1, change);
                            ack.CurrencyUpdateList.Add(new ProCurrencyUpdateInfo { CurrencyType = cost.P1, CurrencyNum = amount, ChangeValue = change });
                        }
                    }
                    character.TechUpgrade = null;
                    character.TechVersion++;
                }
                m_log(string.Format("{0}: TechUpgradeCancelReq tech {1} -> {2}", m_name, cancel.TechId, ack.Result));
                Send(ack);
                return true;
            }
            if (msg is TechUpgradeSpeedUpByRealMoneyReq byMoney)
            {
                var upgrade = character.TechUpgrade;
                var ack = new TechUpgradeSpeedUpByRealMoneyAck { TechId = byMoney.TechId };
                if (upgrade == null || upgrade.m_id != byMoney.TechId || upgrade.m_endTime < now)
                {
                    ack.Result = -1428;
                }
                else
                {
                    var secondsAUnit = ConfigConstants.Load(m_settings.FindDataRoot(), m_log).Get(ConfigableConstId.ConfigableConstId_TechUpgradeTimeExchangeRate2RealMoney);
                    ack.RealMoneyCost = (int)Math.Ceiling((upgrade.m_endTime - now).TotalSeconds / secondsAUnit);
                    ack.Result = character.GetCurrency(CurrencyType.CurrencyType_RealMoney) < (ulong)ack.RealMoneyCost ? -1430 : 0;
                }
                if (ack.Result == 0)
                {
                    character.ChangeCurrency(CurrencyType.CurrencyType_RealMoney, -ack.RealMoneyCost);
                    upgrade.m_endTime = now;
                    character.TechVersion++;
                }
                m_log(string.Format("{0}: TechUpgradeSpeedUpByRealMoneyReq tech {1} -> {2}, real money {3}", m_name, byMoney.TechId, ack.Result, ack.RealMoneyCost));
                Send(ack);
                return true;
            }
            if (msg is TechUpgradeByRealMoneyReq buy)
            {
                OnTechUpgradeByRealMoneyReq(character, buy);
                return true;
            }
            return HandleProductionCrack(character, msg, now);
        }

        private void OnTechUpgradeByRealMoneyReq(PlayerCharacter character, TechUpgradeByRealMoneyReq req)
        {
            var ack = new TechUpgradeByRealMoneyAck { TechId = req.TechId, TechLevel = req.UpgradeLevel };
            var tech = ProductionRows<ConfigDataTechInfo>("ConfigDataTechInfo.asset").Find(r => r.ID == req.TechId);
            var levelRow = tech != null && req.UpgradeLevel >= 1 && req.UpgradeLevel <= tech.LevelInfoIdList.Count
                ? ProductionRows<ConfigDataTechLevelInfo>("ConfigDataTechLevelInfo.asset").Find(r => r.ID == tech.LevelInfoIdList[req.UpgradeLevel - 1]) : null;
            int level;
            character.Techs.TryGetValue(req.TechId, out level);
            if (levelRow == null || level != req.UpgradeLevel - 1)
            {
                ack.Result = -1422;
            }
            else if (levelRow.PlayerLevelRequire > character.Level)
            {
                ack.Result = -1423;
            }
            else if (levelRow.DependTechList.Any(d => !character.Techs.TryGetValue(d.Id, out level) || level < d.Level))
            {
                ack.Result = -1424;
            }
            else
            {
                ServerConfigDataLoader.CommonLoader(m_settings.FindDataRoot());
                ack.RealMoneyCost = new TechPrices().CalcTechUpgradeByRealMoneyCost(req.TechId, req.UpgradeLevel);
                ack.Result = character.GetCurrency(CurrencyType.CurrencyType_RealMoney) < (ulong)ack.RealMoneyCost ? -1427 : 0;
            }
            m_log(string.Format("{0}: TechUpgradeByRealMoneyReq tech {1} level {2} -> {3}, real money {4}", m_name, req.TechId, req.UpgradeLevel, ack.Result, ack.RealMoneyCost));
            if (ack.Result == 0)
            {
                character.ChangeCurrency(CurrencyType.CurrencyType_RealMoney, -ack.RealMoneyCost);
                character.Techs[req.TechId] = req.UpgradeLevel;
                character.TechVersion++;
                m_log(string.Format("{0}: tech {1} reaches level {2}", m_name, req.TechId, req.UpgradeLevel));
                Send(new TechUpgradeNtf { TechId = req.TechId, TechLevel = req.UpgradeLevel });
            }
            Send(ack);
        }

        /// <summary>
        /// The client's tech prices (LogicBlockTechBase.CalcTechUpgradeByRealMoneyCost over the
        /// level row and LogicBlockCharacterBase.CalcRealMoneyByCostInfo), which read only the
        /// config rows.
        /// </summary>
        private class TechPrices : LogicBlockTechBase
        {
            public TechPrices()
            {
                m_lbCharacter = new LogicBlockCharacterBase();
            }
        }

        private void OnTechUpgradeStartReq(PlayerCharacter character, TechUpgradeStartReq req, DateTime now)
        {
            var ack = new TechUpgradeStartAck();
            var tech = ProductionRows<ConfigDataTechInfo>("ConfigDataTechInfo.asset").Find(r => r.ID == req.TechId);
            var levelRow = tech != null && req.UpgradeLevel >= 1 && req.UpgradeLevel <= tech.LevelInfoIdList.Count
                ? ProductionRows<ConfigDataTechLevelInfo>("ConfigDataTechLevelInfo.asset").Find(r => r.ID == tech.LevelInfoIdList[req.UpgradeLevel - 1]) : null;
            int level;
            character.Techs.TryGetValue(req.TechId, out level);
            if (character.TechUpgrade != null)
            {
                ack.Result = -1420;
            }
            else if (levelRow == null || level != req.UpgradeLevel - 1)
            {
                ack.Result = -1422;
            }
            else if (levelRow.PlayerLevelRequire > character.Level)
            {
                ack.Result = -1423;
            }
            else if (levelRow.DependTechList.Any(d => !character.Techs.TryGetValue(d.Id, out level) || level < d.Level))
            {
                ack.Result = -1424;
            }
            else if (req.CaptainInstanceId != 0 && !character.HiredCaptains.Any(c => c.Info.m_staticInfo.m_instanceId == req.CaptainInstanceId))
            {
                ack.Result = -1421;
            }
            else
            {
                foreach (var cost in levelRow.CostList)
                {
                    if (cost.CostType == CostType.CostType_Item && character.GetItemCount((StoreItemType)cost.P1, cost.P2) < cost.P3)
                    {
                        ack.Result = CostItemNotEnoughError;
                        break;
                    }
                    if (cost.CostType == CostType.CostType_Currency && character.GetCurrency((CurrencyType)cost.P1) < (ulong)cost.P2)
                    {
                        ack.Result = CostCurrencyNotEnoughError;
                        break;
                    }
                }
            }
            if (ack.Result == 0)
            {
                foreach (var cost in levelRow.CostList)
                {
                    if (cost.CostType == CostType.CostType_Item)
                    {
                        character.ChangeItemCount((StoreItemType)cost.P1, cost.P2, -cost.P3);
                    }
                    else if (cost.CostType == CostType.CostType_Currency)
                    {
                        character.ChangeCurrency((CurrencyType)cost.P1, -cost.P2);
                    }
                }
                character.TechUpgrade = new TechUpgradeInfo
                {
                    m_id = req.TechId,
                    m_level = req.UpgradeLevel,
                    m_startTime = now,
                    m_endTime = now.AddSeconds(levelRow.TimeCost),
                    m_originalEndTime = now.AddSeconds(levelRow.TimeCost),
                    m_workingCaptain = req.CaptainInstanceId,
                    m_costList = levelRow.CostList.ToList(),
                };
                ack.UpgradingTech = CommonLogicUtil.Convert2ProTechUpgradeInfo(character.TechUpgrade);
                character.TechVersion++;
            }
            m_log(string.Format("{0}: TechUpgradeStartReq tech {1} level {2}{5} -> {3}{4}", m_name, req.TechId, req.UpgradeLevel, ack.Result,
                ack.Result == 0 ? string.Format(", ends in {0} s", levelRow.TimeCost) : "", req.CaptainInstanceId != 0 ? " captain " + req.CaptainInstanceId : ""));
            Send(ack);
        }

        private void TickProductionTech(DateTime now)
        {
            var character = m_account == null || IsClosed ? null : m_store.GetCharacter(m_account);
            var upgrade = character == null ? null : character.TechUpgrade;
            if (upgrade == null || upgrade.m_endTime > now)
            {
                return;
            }
            character.TechUpgrade = null;
            character.Techs[upgrade.m_id] = upgrade.m_level;
            character.TechVersion++;
            m_log(string.Format("{0}: tech {1} reaches level {2}", m_name, upgrade.m_id, upgrade.m_level));
            Send(new TechUpgradeNtf { TechId = upgrade.m_id, TechLevel = upgrade.m_level, NotifyByTime = true });
        }
    }
}
