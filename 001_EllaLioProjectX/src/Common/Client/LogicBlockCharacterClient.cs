/*
 * Client character logic that reacts to incoming state changes. Changing the solar system raises
 * EventOnSolarSystemChanged, but only when the id really differs. A daily refresh zeroes the exp
 * earned that day and stores a new afk exp value. Currency updates are routed by currency type to
 * the matching update method. The four gain getters each read a multiplier constant from config
 * and pass it with a base value to Formula.CalcCharactorPropertyGain.
 */
using System;
using EllaLio.ConfigData;
using UnityEngine;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockCharacterClient : LogicBlockCharacterBase
    {
        public LogicBlockCharacterClient()
        {
        }

        public override void UpdateSolarSystemId(int solarSystemId)
        {
            // The old id must be read before the base update overwrites it, or no change could be
            // detected.
            int oldId = GetSolarSystemId();
            base.UpdateSolarSystemId(solarSystemId);
            // Setting the same id again raises nothing, and the event is skipped when no handler
            // is attached.
            if (oldId != solarSystemId && EventOnSolarSystemChanged != null)
                EventOnSolarSystemChanged(solarSystemId);
        }

        public void OnDailyRefresh(long afkExp)
        {
            // 每日刷新的时候, 当日已获得经验清零, 更新afk exp
            m_characterDC.UpdateDailyExpAchieved(0);
            // The refresh value replaces the zeroed daily exp; afk exp comes from the caller's
            // argument.
            m_characterDC.UpdateAFKExp(afkExp);
        }

        /// <summary>
        /// Handlers receive the new solar system id, raised only from UpdateSolarSystemId when it
        /// changes.
        /// </summary>
        public event Action<int> EventOnSolarSystemChanged;

        public void OnUpdateCurrencyInfo(CurrencyUpdateInfo updateInfo)
        {
            LogicBlockCharacterFactionBase factionBlock = m_lbPlayerCtx.GetLBCharacterFaction();
            // m_count is passed unchanged to the update method for its currency; any type without
            // a case is ignored.
            switch (updateInfo.m_type)
            {
                case CurrencyType.CurrencyType_BindMoney:
                    UpdateBindMoney(updateInfo.m_count);
                    break;
                case CurrencyType.CurrencyType_TradeMoney:
                    UpdateTradeMoney(updateInfo.m_count);
                    break;
                case CurrencyType.CurrencyType_RealMoney:
                    UpdateRealMoney(updateInfo.m_count);
                    break;
                case CurrencyType.CurrencyType_PanGala:
                    UpdatePanGala(updateInfo.m_count);
                    break;
                case CurrencyType.CurrencyType_GuildGala:
                    UpdateGuildGala(updateInfo.m_count);
                    break;
                // All seven credit currencies share one method, which also takes the type so it
                // can tell them apart.
                case CurrencyType.CurrencyType_CreditCurrency_One:
                case CurrencyType.CurrencyType_CreditCurrency_ECD:
                case CurrencyType.CurrencyType_CreditCurrency_NEF:
                case CurrencyType.CurrencyType_CreditCurrency_RS:
                case CurrencyType.CurrencyType_CreditCurrency_OE:
                case CurrencyType.CurrencyType_CreditCurrency_USG:
                case CurrencyType.CurrencyType_CreditCurrency_CIV:
                    UpdateCreditCurrency(updateInfo.m_type, updateInfo.m_count);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The attack multiplier constant is looked up in config on every call, not cached, so a
        /// changed config value takes effect at the next call.
        /// </summary>
        public float GetCharactorAttackGain_Final(int charactorAttackBase)
        {
            int mutiNum = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_CharactorAttackPropertyGainMultiValue).Value;
            return EllaLio.ProjectX.Common.Formula.CalcCharactorPropertyGain(charactorAttackBase, mutiNum);
        }

        /// <summary>
        /// Same steps as the attack getter, using the defence multiplier constant.
        /// </summary>
        public float GetCharactorDefenceGain_Final(int charactorDefenceBase)
        {
            int mutiNum = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_CharactorDefencePropertyGainMultiValue).Value;
            return EllaLio.ProjectX.Common.Formula.CalcCharactorPropertyGain(charactorDefenceBase, mutiNum);
        }

        /// <summary>
        /// Same steps as the attack getter, using the drive multiplier constant.
        /// </summary>
        public float GetCharactorDriveGain_Final(int charactorDriveBase)
        {
            int mutiNum = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_CharactorDrivePropertyGainMultiValue).Value;
            return EllaLio.ProjectX.Common.Formula.CalcCharactorPropertyGain(charactorDriveBase, mutiNum);
        }

        /// <summary>
        /// Same steps as the attack getter, using the electron multiplier constant.
        /// </summary>
        public float GetCharactorElectronGain_Final(int charactorElectronBase)
        {
            int mutiNum = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_CharactorElectronPropertyGainMultiValue).Value;
            return EllaLio.ProjectX.Common.Formula.CalcCharactorPropertyGain(charactorElectronBase, mutiNum);
        }
    }
}
