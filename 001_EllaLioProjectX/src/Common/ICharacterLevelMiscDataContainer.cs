/*
 * Character level and currency data: level, total and current-level experience, daily and AFK
 * experience, several money balances, evaluate score, and credit currencies keyed by CurrencyType.
 */
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface ICharacterLevelMiscDataContainer
    {
        int GetLevel();
        void LevelUp();

        /// <summary>
        /// Total experience is a long while the current-level figure is UInt32, so the two are set
        /// through separate updates.
        /// </summary>
        long GetCurrTotalExp();
        UInt32 GetCurrLevelExp();
        void UpdateTotalExp(long value);
        void UpdateCurrLevelExp(UInt32 value);

        void UpdateDailyExpAchieved(long value);
        long GetDailyExpAchieved();

        void UpdateAFKExp(long value);
        long GetAFKExp();

        ulong GetBindMoney();
        void UpdateBindMoney(ulong value);

        // GRPGC_VIRTUAL
        ulong GetTradeMoney();
        void UpdateTradeMoney(ulong value);

        // GRPGC_REALITY
        ulong GetRealMoney();
        void UpdateRealMoney(ulong value);

        ulong GetPanGala();
        void UpdatePanGala(ulong value);

        ulong GetGuildGala();
        void UpdateGuildGala(ulong value);

        void UpdateEvaluateScore(int value);
        int GetEvaluateScore();

        /// <summary>
        /// Credit currencies come back as CurrencyType and ulong pairs; one type is read or updated
        /// at a time.
        /// </summary>
        List<KeyValuePair<CurrencyType, ulong>> GetCreditCurrencyList();
        ulong GetCreditCurrency(CurrencyType currencyType);
        void UpdateCreditCurrency(CurrencyType type, ulong value);
    }
}
