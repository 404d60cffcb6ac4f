/*
 * Keeps a player character's progression and wallet in step with its data container. It covers
 * experience and level-ups, several currency balances, evaluate score and location state.
 * Initialize must run before anything else, because it stores the player context and data
 * container that every other method reads. PostInitialize then builds the static ship captain.
 * Experience flows through OnAddExp, which can apply the daily cap and the AFK bonus, loop through
 * level-ups, and raise events that subscribers use to react to level and score changes. Cost lists
 * and currency changes are all routed through ModifyCurrency and ModifyCurrencyInternal, which
 * clamp every balance between zero and long.MaxValue.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using System.Linq;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockCharacterBase
    {
        /// <summary>
        /// Raised once per level gained, from OnLevelUp, with the new level.
        /// </summary>
        public Action<int> EventOnLevelUp;
        /// <summary>
        /// Raised once per OnAddExp call that changed the level, with the level before and after,
        /// even when several levels were gained.
        /// </summary>
        public Action<int, int> EventOnLevelUpBalance;
        public Action<int> EventOnEvaluateScoreUpdate;
        /// <summary>
        /// Raised with the final experience amount, after the daily cap and AFK bonus are applied
        /// and before any level or experience is written.
        /// </summary>
        public Action<uint> EventOnPrepareAddCharacterExp;
        protected ILBPlayerContext m_lbPlayerCtx;
        protected ICharacterDataContainer m_characterDC;
        protected GDBSolarSystemInfo m_currGDBSolarSystemInfo;
        protected LBCharacterStaticShipCaptain m_staticCaptain;
        /// <summary>
        /// Multiplier applied to incoming experience to size the AFK bonus, read from a
        /// configurable constant as a percentage, so a constant of 50 gives 0.5.
        /// </summary>
        float m_questAfkFactor;
        /// <summary>
        /// Stores the context and data container that every other member relies on, so this must
        /// run before any other call.
        /// </summary>
        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_lbPlayerCtx = lbPlayerCtx;
            m_characterDC = lbPlayerCtx.GetCharacterDC();
            m_questAfkFactor = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_AFKExpFactor).Value / 100.0f;
            return true;
        }

        /// <summary>
        /// Must follow Initialize, since CreateStaticCaptain reads the basic properties, skill and
        /// chip blocks from the stored context.
        /// </summary>
        public virtual bool PostInitialize()
        {
            m_staticCaptain = CreateStaticCaptain();
            return true;
        }

        /// <summary>
        /// Computes and stores a score only when the stored score is zero; a nonzero score is left
        /// as it is and no event is raised.
        /// </summary>
        public void InitCharacterEvaluateScore()
        {
            if (GetCharacterEvaluateScore() == 0)
            {
                UpdateEvaluateScore(CalcCharacterEvaluateScore());
            }
        }

        protected LBCharacterStaticShipCaptain CreateStaticCaptain()
        {
            return new LBCharacterStaticShipCaptain(
                m_lbPlayerCtx.GetLBCharacterBasicProperties(),
                m_lbPlayerCtx.GetLBCharacterSkill(),
                m_lbPlayerCtx.GetLBCharacterChip()
            );
        }

        public ILBShipCaptain GetStaticCaptain()
        {
            return m_staticCaptain;
        }

        /// <summary>
        /// Recalculates the score from level, skill, tech and chip, stores it, then notifies
        /// subscribers with the same value.
        /// </summary>
        public void OnCharacterEvaluateScoreUpdate()
        {
            int newValue = CalcCharacterEvaluateScore();
            UpdateEvaluateScore(newValue);
            if (EventOnEvaluateScoreUpdate != null)
            {
                EventOnEvaluateScoreUpdate(newValue);
            }
        }

        /// <summary>
        /// Read-only check over every entry, stopping at the first shortfall; an empty list returns
        /// true and errCode stays 0.
        /// </summary>
        public bool CheckCostInfo(List<CostInfo> costList, out int errCode)
        {
            errCode = 0;
            foreach (CostInfo costInfo in costList)
            {
                switch (costInfo.CostType)
                {
                    // For item costs P1 is the store item type, P2 the item id and P3 the required
                    // count; a shortfall reports -1425.
                    case CostType.CostType_Item:
                        int ownedAmount = m_lbPlayerCtx.GetLBItemStore().GetMSStoreItemCountById((StoreItemType)costInfo.P1, costInfo.P2);
                        if (ownedAmount < costInfo.P3)
                        {
                            errCode = -1425;
                            return false;
                        }
                        break;
                    // For currency costs P1 is the currency type and P2 the amount; a shortfall
                    // reports -1426. Types that GetCurrencyByType does not know read as 0, so any
                    // positive amount of them fails.
                    case CostType.CostType_Currency:
                        ulong currencyByType = GetCurrencyByType((CurrencyType)costInfo.P1);
                        if (currencyByType < (ulong)costInfo.P2)
                        {
                            errCode = -1426;
                            return false;
                        }
                        break;
                    default:
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Deducts every entry in order and does not check balances first. If an item removal
        /// fails, the method returns false at once, and entries already processed stay deducted.
        /// </summary>
        public bool ApplyCostInfo(List<CostInfo> costList, OperatieLogMoneyChangeType moneyChangeCauseId = OperatieLogMoneyChangeType.None
            , OperateLogItemChangeType itemChangeCauseId = OperateLogItemChangeType.None, string location = null)
        {
            foreach (CostInfo costInfo in costList)
            {
                switch (costInfo.CostType)
                {
                    case CostType.CostType_Item:
                        // Zero or negative counts are skipped rather than passed to the store.
                        if (costInfo.P3 <= 0)
                        {
                            break;
                        }
                        int retCode = 0;
                        if (!m_lbPlayerCtx.GetLBItemStore().RemoveMSStoreItem((StoreItemType)costInfo.P1, costInfo.P2, costInfo.P3
                            , out retCode, itemChangeCauseId, location))
                        {
                            return false;
                        }
                        break;
                    case CostType.CostType_Currency:
                        if(costInfo.P2 <= 0)
                        {
                            break;
                        }
                        // Currency is removed by passing a negated amount, so a balance that is
                        // too small is clamped to zero instead of failing.
                        ModifyCurrency((CurrencyType)costInfo.P1, -1L * costInfo.P2, moneyChangeCauseId, location);
                        break;

                }
            }
            return true;
        }

        /// <summary>
        /// Converts a cost list into an equivalent amount of currency id 1 by dividing by exchange
        /// rates and rounding each entry up separately. Cost types not handled below add nothing.
        /// </summary>
        public int CalcRealMoneyByCostInfo(List<CostInfo> costList)
        {
            int realMoney = 0;
            ConfigDataCurrencyInfo realMoneyCurrencyInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCurrencyInfo(1);
            foreach (CostInfo costInfo in costList)
            {
                switch (costInfo.CostType)
                {
                    case CostType.CostType_Item:
                        float itemPrice = LBStoreItem.GetSaleItemPrice(costInfo.P2, (StoreItemType)costInfo.P1, costInfo.P3);
                        // Each item is priced through LBStoreItem and rounded up on its own. For
                        // example, a price of 150 at an exchange rate of 100 becomes ceil(1.5) =
                        // 2.
                        realMoney += (int)Math.Ceiling(itemPrice / realMoneyCurrencyInfo.ExchangeRate);
                        break;
                    case CostType.CostType_Currency:
                        ConfigDataCurrencyInfo consumeCurrencyInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCurrencyInfo(costInfo.P1);
                        // Currency costs are divided by the exchange rate of their own currency,
                        // taken from that currency's config entry.
                        realMoney += (int)Math.Ceiling(costInfo.P2 / consumeCurrencyInfo.ExchangeRate);
                        break;

                }
            }
            return realMoney;
        }

        public long GetCurrTotalExp()
        {
            return m_characterDC.GetCurrTotalExp();
        }
        public uint GetCurrLevelExp()
        {
            return m_characterDC.GetCurrLevelExp();
        }
        public int GetLevel()
        {
            return m_characterDC.GetLevel();
        }
        public long GetDailyExpAchieved()
        {
            return m_characterDC.GetDailyExpAchieved();
        }
        public long GetAFKExp()
        {
            return m_characterDC.GetAFKExp();
        }
        public ProfessionType GetProfession()
        {
            return m_characterDC.GetProfession();
        }
        public GrandFaction GetMotherLand()
        {
            return m_characterDC.GetMotherLand();
        }
        public string GetPlayerUserId()
        {
            return m_characterDC.GetPlayerUserId();
        }
        public DateTime GetCreateTimeUtc()
        {
            return m_characterDC.GetCreateTimeUtc();
        }
        public GenderType GetGender()
        {
            return m_characterDC.GetGender();
        }
        public string GetName()
        {
            return m_characterDC.GetName();
        }
        public int GetAvatarId()
        {
            return m_characterDC.GetAvatarId();
        }
        /// <summary>
        /// Returns the experience actually granted, or 0 when the character is at the level cap or
        /// nothing is left after the limits. Total experience grows by the full granted amount,
        /// even when part of it is discarded at the cap.
        /// </summary>
        public virtual uint OnAddExp(uint addExp, PlayerExpAddSrcType srcType, bool ignoreDailyExpLimit = true)
        {
            var realAddExp = addExp;
            // A LevelUpExp of zero, or a missing next-level entry, marks the cap; returning early
            // here keeps the daily limit and AFK pool from being consumed for nothing.
            if (ConfigDataHelper.ConfigDataLoader.GetConfigDataCharLevelInfo(GetLevel()).LevelUpExp == 0
                || ConfigDataHelper.ConfigDataLoader.GetConfigDataCharLevelInfo(GetLevel() + 1) == null)
            {
                return 0;
            }
            // With the limit enforced, the daily cap is applied first and the AFK bonus is then
            // computed from the capped amount. Both calls update stored counters as a side effect.
            if (!ignoreDailyExpLimit)
            {
                realAddExp = CheckDailyExpLimit(realAddExp);
                var afkExp = CalcAFKExp(realAddExp);
                realAddExp += afkExp;
            }
            if(realAddExp == 0)
            {
                return 0;
            }

            if (EventOnPrepareAddCharacterExp != null)
            {
                EventOnPrepareAddCharacterExp(realAddExp);
            }

            // The cap is checked again with freshly read level data, because the earlier check was
            // made before the limit logic ran.
            int currentLevel = GetLevel();
            var currLevelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharLevelInfo(currentLevel);
            var nextLevelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharLevelInfo(currentLevel + 1);
            long levelUpExp = currLevelInfo.LevelUpExp;
            if (levelUpExp == 0 || nextLevelInfo == null)
            {
                return 0;
            }
            // Example: level experience 80, LevelUpExp 100, adding 150 gives 230. The first loop
            // pass levels up and leaves 130; if the next level needs 120, a second pass leaves 10,
            // which is then stored.
            long exp = realAddExp + GetCurrLevelExp();
            while (exp >= levelUpExp)
            {
                exp -= levelUpExp;
                // OnLevelUp resets stored level experience to 0 and fires the per-level event and
                // the score refresh, so the running total in exp is what carries the remainder
                // forward.
                OnLevelUp();

                currLevelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharLevelInfo(GetLevel());
                nextLevelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharLevelInfo(GetLevel() + 1);
                levelUpExp = currLevelInfo.LevelUpExp;
                if (levelUpExp == 0 || nextLevelInfo == null)
                {
                    break;
                }
            }
            // At the cap the leftover is thrown away and level experience is stored as 0;
            // otherwise the remainder becomes the new level experience.
            if (levelUpExp == 0 || nextLevelInfo == null)
            {
                m_characterDC.UpdateCurrLevelExp(0);
            }
            else
            {
                m_characterDC.UpdateCurrLevelExp((uint)exp);
            }

            m_characterDC.UpdateTotalExp(GetCurrTotalExp() + realAddExp);

            int currentLevel2 = GetLevel();
            if (currentLevel != currentLevel2 && EventOnLevelUpBalance != null)
            {
                EventOnLevelUpBalance(currentLevel, currentLevel2);
            }

            return realAddExp;
        }
        /// <summary>
        /// Advances one level in the container, clears level experience, notifies EventOnLevelUp
        /// and refreshes the evaluate score, in that order.
        /// </summary>
        protected virtual void OnLevelUp()
        {
            m_characterDC.LevelUp();
            m_characterDC.UpdateCurrLevelExp(0);
            if (EventOnLevelUp != null)
            {
                EventOnLevelUp(m_characterDC.GetLevel());
            }
            OnCharacterEvaluateScoreUpdate();

            return;
        }
        public ulong GetBindMoney()
        {
            return m_characterDC.GetBindMoney();
        }
        public void UpdateBindMoney(ulong currentyValue)
        {
            m_characterDC.UpdateBindMoney(currentyValue);
        }
        /// <summary>
        /// Adds or subtracts through ModifyCurrencyInternal, so the result is clamped between 0 and
        /// long.MaxValue. A zero change writes nothing.
        /// </summary>
        public virtual void ModifyBindMoney(long addValue, OperatieLogMoneyChangeType causeId = OperatieLogMoneyChangeType.None, string location = null)
        {
            var bindMoney = m_characterDC.GetBindMoney();
            if (addValue == 0)
            {
                return;
            }

            ulong newValue = ModifyCurrencyInternal(addValue, bindMoney);
            m_characterDC.UpdateBindMoney(newValue);
        }
        public ulong GetRealMoney()
        {
            return m_characterDC.GetRealMoney();
        }
        public void UpdateRealMoney(ulong currentyValue)
        {
            m_characterDC.UpdateRealMoney(currentyValue);
        }
        /// <summary>
        /// Same clamped update as the other balances; the result is written through UpdateRealMoney
        /// rather than directly to the container.
        /// </summary>
        public virtual void ModifyRealMoney(long addValue, OperatieLogMoneyChangeType causeId = OperatieLogMoneyChangeType.None, string location = null)
        {
            var realMoney = m_characterDC.GetRealMoney();
            if (addValue == 0)
            {
                return;
            }

            ulong newValue = ModifyCurrencyInternal(addValue, realMoney);
            UpdateRealMoney(newValue);
        }
        public ulong GetTradeMoney()
        {
            return m_characterDC.GetTradeMoney();
        }
        public void UpdateTradeMoney(ulong currentyValue)
        {
            m_characterDC.UpdateTradeMoney(currentyValue);
        }
        /// <summary>
        /// Clamped update of the trade balance; a zero change returns before any write.
        /// </summary>
        public virtual void ModifyTradeMoney(long addValue, OperatieLogMoneyChangeType causeId = OperatieLogMoneyChangeType.None, string location = null)
        {
            var tradeMoney = m_characterDC.GetTradeMoney();
            if (addValue == 0)
            {
                return;
            }

            ulong newValue = ModifyCurrencyInternal(addValue, tradeMoney);
            m_characterDC.UpdateTradeMoney(newValue);
        }
        public ulong GetPanGala()
        {
            return m_characterDC.GetPanGala();
        }
        public void UpdatePanGala(ulong currentyValue)
        {
            m_characterDC.UpdatePanGala(currentyValue);
        }
        /// <summary>
        /// Clamped update of the PanGala balance; a zero change returns before any write.
        /// </summary>
        public virtual void ModifyPanGala(long addValue, OperatieLogMoneyChangeType causeId = OperatieLogMoneyChangeType.None, string location = null)
        {
            var panGala = m_characterDC.GetPanGala();
            if (addValue == 0)
            {
                return;
            }

            ulong newValue = ModifyCurrencyInternal(addValue, panGala);
            m_characterDC.UpdatePanGala(newValue);
        }
        public ulong GetGuildGala()
        {
            return m_characterDC.GetGuildGala();
        }
        public void UpdateGuildGala(ulong currentyValue)
        {
            m_characterDC.UpdateGuildGala(currentyValue);
        }
        /// <summary>
        /// Clamped update of the GuildGala balance; a zero change returns before any write.
        /// </summary>
        public virtual void ModifyGuildGala(long addValue, OperatieLogMoneyChangeType causeId = OperatieLogMoneyChangeType.None, string location = null)
        {
            var guildGala = m_characterDC.GetGuildGala();
            if (addValue == 0)
            {
                return;
            }

            ulong newValue = ModifyCurrencyInternal(addValue, guildGala);
            m_characterDC.UpdateGuildGala(newValue);
        }

        public ulong GetCreditCurrencyByCurrencyType(CurrencyType type)
        {
            return m_characterDC.GetCreditCurrency(type);
        }

        /// <summary>
        /// Reached from ModifyCurrency for the credit currency types; reads the balance for that
        /// type, applies the clamped change and writes it back per type.
        /// </summary>
        public virtual void ModifyCreditCurrency(CurrencyType type, long addValue, OperatieLogMoneyChangeType causeId = OperatieLogMoneyChangeType.None, string location = null)
        {
            if ((int)type < 4)
            {
                return;    //not a credit currency
            }

            if (addValue == 0)
            {
                return;
            }

            var currencyValue = GetCreditCurrencyByCurrencyType(type);

            ulong newValue = ModifyCurrencyInternal(addValue, currencyValue);
            m_characterDC.UpdateCreditCurrency(type, newValue);
        }

        protected void UpdateCreditCurrency(CurrencyType type, ulong updateInfoCount)
        {
            m_characterDC.UpdateCreditCurrency(type, updateInfoCount);
        }
        public int GetCharacterEvaluateScore()
        {
            return m_characterDC.GetEvaluateScore();
        }
        public void UpdateEvaluateScore(int value)
        {
            m_characterDC.UpdateEvaluateScore(value);
        }
        public int GetSolarSystemId()
        {
            return m_characterDC.GetSolarSystemId();
        }
        /// <summary>
        /// Falls back to 5.0 when no solar system info has been set or it carries no channel info.
        /// </summary>
        public float GetCurrSolarSystemSecurityLevel()
        {
            if (m_currGDBSolarSystemInfo != null
                && m_currGDBSolarSystemInfo.EditorChannelInfo != null)
            {
                return m_currGDBSolarSystemInfo.EditorChannelInfo.SecurityLevel;
            }
            return 5.0f;
        }
        /// <summary>
        /// Like the other Update setters below, this skips the container call when the value is
        /// unchanged.
        /// </summary>
        public virtual void UpdateSolarSystemId(int solarSystemId)
        {
            if (GetSolarSystemId() == solarSystemId)
                return;
            m_characterDC.UpdateSolarSystemId(solarSystemId);
        }
        public GDBSolarSystemInfo GetCurrGDBSolarSystemInfo()
        {
            return m_currGDBSolarSystemInfo;
        }
        public void SetGDBSolarSystemInfo(GDBSolarSystemInfo gdbSolarSystemInfo)
        {
            m_currGDBSolarSystemInfo = gdbSolarSystemInfo;
        }
        public bool IsInSpace()
        {
            return m_characterDC.GetIsInSpace();
        }
        public void UpdateIsInSpace(bool inSpace)
        {
            if (IsInSpace() == inSpace)
                return;

            m_characterDC.UpdateIsInSpace(inSpace);
        }

        public bool IsInDuplicate()
        {
            return m_characterDC.GetIsInDuplicate();
        }
        public void UpdateIsInDuplicate(bool inDuplicate)
        {
            if (IsInDuplicate() == inDuplicate)
                return;

            m_characterDC.UpdateIsInDuplicate(inDuplicate);
        }

        public int GetWormholeGateSolarsystemId()
        {
            return m_characterDC.GetWormholeGateSolarsystemId();
        }
        public void UpdateWormholeGateSolarsystemId(int solarSystemId)
        {
            if (GetWormholeGateSolarsystemId() == solarSystemId)
                return;

            m_characterDC.UpdateWormholeGateSolarsystemId(solarSystemId);
        }

        public int GetSpaceStationId()
        {
            return m_characterDC.GetSpaceStationId();
        }
        public void UpdateSpaceStationId(int spaceStationId)
        {
            if (GetSpaceStationId() == spaceStationId)
                return;

            m_characterDC.UpdateSpaceStationId(spaceStationId);
        }

        /// <summary>
        /// True only when the character is not in space and both the solar system id and the space
        /// station id match the mother ship's.
        /// </summary>
        public bool IsStayWithMotherShip()
        {
            if (IsInSpace())
            {
                return false;
            }
            var lbMotherShipBasic = m_lbPlayerCtx.GetLBMotherShipBasic();
            if (GetSolarSystemId() == lbMotherShipBasic.GetSolarSystemId()
                && GetSpaceStationId() == lbMotherShipBasic.GetSpaceStationId())
            {
                return true;
            }
            return false;
        }

        public ulong GetCurrShipInstanceId()
        {
            return m_characterDC.GetShipInstanceId();
        }
        public void UpdateCurrShipInstanceId(ulong instanceId)
        {
            if (GetCurrShipInstanceId() == instanceId)
                return;

            m_characterDC.UpdateShipInstanceId(instanceId);
        }
        /// <summary>
        /// Looks up the ship in the hangars by the instance id stored on the character.
        /// </summary>
        public ILBStaticPlayerShip GetCurrShip()
        {
            var lbShipHangars = m_lbPlayerCtx.GetLBShipHangars();
            return lbShipHangars.GetILBStaticPlayerShipByInstanceId(GetCurrShipInstanceId(), false);
        }

        public Dest.Math.Vector3D GetCurrShipLocation()
        {
            return m_characterDC.GetLocation();
        }
        public Dest.Math.Vector3D GetCurrShipRotation()
        {
            return m_characterDC.GetRotation();
        }
        public void UpdateCurrShipPose(Dest.Math.Vector3D location, Dest.Math.Vector3D roation)
        {
            m_characterDC.UpdatePose(location, roation);
        }
        /// <summary>
        /// Central dispatch for currency changes: a positive addValue adds and a negative one
        /// removes. Types outside the listed cases are ignored without error.
        /// </summary>
        public void ModifyCurrency(CurrencyType currencyType, long addValue, OperatieLogMoneyChangeType causeId = OperatieLogMoneyChangeType.None, string location = null)
        {
            // The faction block is fetched here but not passed to any branch below.
            LogicBlockCharacterFactionBase lbCurrCharacterFaction = m_lbPlayerCtx.GetLBCharacterFaction();
            switch (currencyType)
            {
                case CurrencyType.CurrencyType_BindMoney:
                    ModifyBindMoney(addValue, causeId, location);
                    break;
                case CurrencyType.CurrencyType_TradeMoney:
                    ModifyTradeMoney(addValue, causeId, location);
                    break;
                case CurrencyType.CurrencyType_RealMoney:
                    ModifyRealMoney(addValue, causeId, location);
                    break;
                case CurrencyType.CurrencyType_PanGala:
                    ModifyPanGala(addValue, causeId, location);
                    break;
                case CurrencyType.CurrencyType_GuildGala:
                    ModifyGuildGala(addValue, causeId, location);
                    break;
                case CurrencyType.CurrencyType_CreditCurrency_One:
                case CurrencyType.CurrencyType_CreditCurrency_ECD:
                case CurrencyType.CurrencyType_CreditCurrency_NEF:
                case CurrencyType.CurrencyType_CreditCurrency_RS:
                case CurrencyType.CurrencyType_CreditCurrency_OE:
                case CurrencyType.CurrencyType_CreditCurrency_USG:
                case CurrencyType.CurrencyType_CreditCurrency_CIV:
                    ModifyCreditCurrency(currencyType, addValue, causeId, location);
                    break;
                default:
                    // dont do anything here
                    break;
            }
        }

        /// <summary>
        /// 一批修改玩家货币
        /// </summary>
        public void BatchModifyCurrency(List<KeyValuePair<CurrencyType, long>> currencyChange, OperatieLogMoneyChangeType causeId = OperatieLogMoneyChangeType.None, string location = null)
        {
            foreach(var item in currencyChange)
            {
                // Each value is negated before dispatch, so a positive entry is deducted. This
                // matches CheckEnoughCurrency, where positive values are amounts needed.
                ModifyCurrency(item.Key, -item.Value, causeId, location);
            }
        }

        /// <summary>
        /// Returns 0 for any type not listed, which makes unknown currencies look empty to both
        /// cost checks.
        /// </summary>
        public ulong GetCurrencyByType(CurrencyType currencyType)
        {
            switch (currencyType)
            {
                case CurrencyType.CurrencyType_BindMoney:
                    return GetBindMoney();
                case CurrencyType.CurrencyType_TradeMoney:
                    return GetTradeMoney();
                case CurrencyType.CurrencyType_RealMoney:
                    return GetRealMoney();
                case CurrencyType.CurrencyType_PanGala:
                    return GetPanGala();
                case CurrencyType.CurrencyType_GuildGala:
                    return GetGuildGala();
                case CurrencyType.CurrencyType_CreditCurrency_One:
                case CurrencyType.CurrencyType_CreditCurrency_ECD:
                case CurrencyType.CurrencyType_CreditCurrency_NEF:
                case CurrencyType.CurrencyType_CreditCurrency_RS:
                case CurrencyType.CurrencyType_CreditCurrency_OE:
                case CurrencyType.CurrencyType_CreditCurrency_USG:
                case CurrencyType.CurrencyType_CreditCurrency_CIV:
                    return GetCreditCurrencyByCurrencyType(currencyType);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Entries with zero or negative amounts are skipped, so an empty list, or one with only
        /// such entries, returns true.
        /// </summary>
        public bool CheckEnoughCurrency(List<KeyValuePair<CurrencyType, long>> currencyNeed)
        {
            foreach(var item in currencyNeed)
            {
                if (item.Value <= 0)
                    continue;
                ulong needValue = (ulong)item.Value;
                ulong currencyValue = GetCurrencyByType(item.Key);
                if (currencyValue < needValue)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Scales both the incoming experience and the level's daily limit by the server-level
        /// factor, then grants only what fits under the limit and records the new daily total.
        /// Example: factor 1.0, limit 1000, achieved 900, adding 200 gives a remainder of 100, so
        /// achieved is set to 1000 and 100 is returned.
        /// </summary>
        public uint CheckDailyExpLimit(long realAddExp)
        {
            realAddExp = (int)(realAddExp * GetExpServerLevelFactor());
            var dailyExpAchieved = m_characterDC.GetDailyExpAchieved();
            var levelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharLevelInfo(GetLevel());
            int dailyExpLimit = (int)(levelInfo.DailyExpLimit * GetExpServerLevelFactor());
            // Once the limit is reached, nothing is granted and the stored total is left as it is.
            if (dailyExpAchieved >= dailyExpLimit)
            {
                return 0;
            }
            var frac = dailyExpLimit - dailyExpAchieved;
            if (frac <= realAddExp)
            {
                m_characterDC.UpdateDailyExpAchieved(dailyExpLimit);
                return (uint)frac;
            }
            m_characterDC.UpdateDailyExpAchieved(dailyExpAchieved + realAddExp);
            return (uint)realAddExp;
        }
        /// <summary>
        /// Draws a bonus from the stored AFK pool equal to m_questAfkFactor times the incoming
        /// experience, paying out the whole pool when the pool is smaller. Example: pool 500,
        /// scaled limit 300, factor 0.5, input 100 gives a bonus of 50 and stores 250.
        /// </summary>
        public uint CalcAFKExp(long realAddExp)
        {
            if (realAddExp == 0)
                return 0;
            long afkExp = m_characterDC.GetAFKExp();
            if (afkExp <= 0)
            {
                return 0;
            }

            int afkExpLimit = (int)(ConfigDataHelper.ConfigDataLoader.GetConfigDataCharLevelInfo(GetLevel()).AFKExpLimit * GetExpServerLevelFactor());
            // The pool is capped at the level's scaled AFK limit before drawing, so anything above
            // the limit is lost when the reduced pool is written back.
            if (afkExp > afkExpLimit)
            {
                afkExp = afkExpLimit;
            }
            long calcAfkExp = ((long)(m_questAfkFactor * realAddExp));
            if (afkExp <= calcAfkExp)
            {
                m_characterDC.UpdateAFKExp(0);
                return (uint)afkExp;
            }
            m_characterDC.UpdateAFKExp(afkExp - calcAfkExp);
            return (uint)calcAfkExp;
        }
        /// <summary>
        /// Applies the same multiplier as GetExpServerLevelFactor and truncates the result; for
        /// example, 200 with a factor of 0.25 gives 250.
        /// </summary>
        public uint CalcExpWithServerLevelFactor(long realAddExp)
        {
            return (uint)(realAddExp * (1.0f + ConfigDataHelper.ConfigDataLoader.GetConfigDataCharLevelInfo(GetLevel()).ServerLevelFactor));
        }
        /// <summary>
        /// Multiplier of 1 plus the current level's ServerLevelFactor, read fresh on each call, so
        /// it changes as soon as the level changes.
        /// </summary>
        public float GetExpServerLevelFactor()
        {
            return 1.0f + ConfigDataHelper.ConfigDataLoader.GetConfigDataCharLevelInfo(GetLevel()).ServerLevelFactor;
        }

        /// <param name="addValue">
        /// + for added from other currency
        /// - for reduced from other currency
        /// </param>
        /// <param name="orgValue">
        /// origin value
        /// </param>
        /// <returns>new value of the currency</returns>
        static ulong ModifyCurrencyInternal(long addValue, ulong orgValue)
        {
            // Positive changes saturate at long.MaxValue rather than ulong.MaxValue. For example,
            // orgValue = long.MaxValue - 5 with addValue 10 meets the first test and yields
            // long.MaxValue.
            ulong newValue = 0;
            if (addValue > 0)
            {
                if (orgValue >= (ulong)(long.MaxValue - addValue))
                {
                    newValue = long.MaxValue;
                }
                else
                {
                    newValue = orgValue + (ulong)addValue;
                }
            }
            else
            {
                // Negative changes are turned into a magnitude and subtracted, flooring at zero;
                // for example, 30 minus 50 gives 0, not a wrapped value.
                ulong subValue = (ulong)(-1L * addValue);
                if (orgValue >= subValue)
                {
                    newValue = orgValue - subValue;
                }
                else
                {
                    newValue = 0;
                }
            }
            return newValue;
        }

        /// <summary>
        /// Sums the level's configured character score with the evaluate scores reported by the
        /// skill, tech and chip blocks, each taken from the player context.
        /// </summary>
        protected int CalcCharacterEvaluateScore()
        {
            var lbSkill = m_lbPlayerCtx.GetLBCharacterSkill();
            var lbTech = m_lbPlayerCtx.GetLBTech();
            var lbCharacterChip = m_lbPlayerCtx.GetLBCharacterChip();
            int score = 0;

            {
                var charLevelCfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharLevelInfo(GetLevel());
                score += charLevelCfg.CharacterScore;
            }

            {
                score += lbSkill.GetCharacterEvaluateScore();
            }

            {
                score += lbTech.GetCharacterEvaluateScore();
            }

            {
                score += lbCharacterChip.GetCharacterEvaluateScore();
            }

            return score;
        }
    }
}
