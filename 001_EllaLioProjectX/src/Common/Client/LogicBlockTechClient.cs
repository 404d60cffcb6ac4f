/*
 * Applies the client side of tech upgrades. Starting one spends its costs, may mark a hired
 * captain as working on tech, and stores the upgrade record in m_dc; speed-ups and cancels change
 * that record and the captain flag. The real-money variants only deduct currency. TechUpgradeNtf
 * closes out an upgrade through its record when one exists, or otherwise adds or levels the tech
 * directly and raises the upgrade event.
 */
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using System;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockTechClient : LogicBlockTechBase
    {
        public LogicBlockTechClient()
        {
        }

        public bool TechUpgradeStart(TechUpgradeInfo upgradeInfo)
        {
            ulong captainInstanceId = upgradeInfo.m_workingCaptain;

            m_lbCharacter.ApplyCostInfo(upgradeInfo.m_costList, OperatieLogMoneyChangeType.None, OperateLogItemChangeType.None, null);

            // A captain id of 0 means no captain is assigned, so no captain flag is set.
            if(captainInstanceId != 0)
            {
                LBStaticHiredCaptain staticHiredCaptain = m_playerCtx.GetLBHiredCaptainManagement().GetCaptainByInstanceId(captainInstanceId);
                staticHiredCaptain.SetInStationWorkingOnTech(true);
            }

            m_dc.UpdateTechUpgradeInfo(upgradeInfo);

            return true;
        }

        public bool TechUpgradeByRealMoney(int techId, int level, int realMoneyCost)
        {
            m_lbCharacter.ModifyRealMoney(-1 * realMoneyCost, OperatieLogMoneyChangeType.None, null);
            return true;
        }

        public bool TechUpgradeSpeedUp(int itemId, int count, TechUpgradeInfo upgradeInfo)
        {
            LogicBlockItemStoreClient itemStore = m_lbItemStore as LogicBlockItemStoreClient;
            // Items are removed first; if removal fails, the method returns false and the stored
            // upgrade record is left unchanged.
            if (!itemStore.RemoveMSStoreItemById(StoreItemType.StoreItemType_Normal, itemId, count))
                return false;

            DateTime newEndTime = upgradeInfo.m_endTime;

            // The new record is stored only while its end time is still ahead of server time. An
            // end time already reached leaves the stored record as it is.
            if(m_playerCtx.GetCurrServerTime() < newEndTime)
            {
                m_dc.UpdateTechUpgradeInfo(upgradeInfo);
            }
            return true;
        }

        public bool TechUpgradeSpeedUpByRealMoney(int techId, int realMoneyCost)
        {
            m_lbCharacter.ModifyRealMoney(-1 * realMoneyCost, OperatieLogMoneyChangeType.None, null);
            return true;
        }

        public bool TechUpgradeCancel(int techId)
        {
            // The record is read before it is removed, because it names the working captain to
            // release.
            TechUpgradeInfo upgradeInfo = GetUpgradeInfo(techId);
            m_dc.RemoveTechUpgradeInfo(techId);

            LBStaticHiredCaptain staticHiredCaptain = m_lbHiredCaptain.GetCaptainByInstanceId(upgradeInfo.m_workingCaptain);
            if(staticHiredCaptain != null)
            {
                staticHiredCaptain.SetInStationWorkingOnTech(false);
            }

            return true;
        }

        public bool TechUpgradeNtf(int techId, int level)
        {
            TechUpgradeInfo upgradeInfo = GetUpgradeInfo(techId);
            if (upgradeInfo != null)
            {
                //升级中速度加快导致升级提前完成   或者    跨大版本更新时升级完成结算在服务器端进行
                OnTechUpgradeComplete(upgradeInfo, false);
            }
            else
            {
                // Without a stored record, level 1 creates the tech and any higher level updates
                // the existing one.
                if (level == 1)
                    AddTech(techId, level);
                else
                    UpdateTechLevel(GetTechById(techId), level);


                FireEventOnTechUpgrade(techId, level, false);
            }
            return true;
        }
    }
}
