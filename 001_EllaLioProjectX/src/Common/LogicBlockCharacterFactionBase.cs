/*
 * Tracks a player's standing ("credit") with each faction and turns it into levels, reward factors
 * and events. Credit values live in the data container taken from the player context, and rules
 * such as defaults, level ranges, reward thresholds and parent links come from the config loader.
 * Initialize must run first, because every other member reads the container or the limits it sets.
 * Any change to a credit should go through ModifyFactionCredit. It clamps the new value, stores
 * it, stamps reward times and then raises the value and level events, in that order.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockCharacterFactionBase
    {
        public LogicBlockCharacterFactionBase()
        {
        }

        /// <summary>
        /// Stores the context and its faction container, then loads the upper and lower credit
        /// limits that ModifyFactionCredit clamps to. It always returns true.
        /// </summary>
        public virtual bool Initialize(ILBPlayerContext playerCtx)
        {
            this.m_lbPlayerCtx = playerCtx;
            this.m_dc = playerCtx.GetCharacterFactionDC();      
            FactionCreditMax = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_FactionCreditMax).Value;
            FactionCreditMin = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_FactionCreditMin).Value;
            return true;
        }

        public virtual bool PostInitialize()
        {
            return true;
        }

        public Dictionary<int, float> GetFactionCreditMap()
        {
            return this.m_dc.GetFactionCreditMap();
        }

        /// <summary>
        /// Reads credit lazily. If the container has no entry, one is first seeded with the
        /// faction's configured default and read again. A faction missing from config gives 0 and
        /// nothing is stored.
        /// </summary>
        public float GetCreditByFactionId(int factionId)
        {
            float? nullable = this.m_dc.GetCreditByFactionId(factionId);
            if (nullable == null && !this.InitFactionCredit(factionId))
            {
                return 0f;
            }
            // Reached both after seeding and when an entry already existed, so it is non-null
            // whenever InitFactionCredit was not needed or succeeded.
            float? nullable2 = this.m_dc.GetCreditByFactionId(factionId);
            return nullable2.Value;
        }

        protected bool InitFactionCredit(int factionId)
        {
            ConfigDataFactionInfo configDataFactionInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataFactionInfo(factionId);
            if (configDataFactionInfo != null)
            {
                this.m_dc.UpdateFactionCredit(factionId, configDataFactionInfo.FactionCredit2PlayerDefault);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reading the level may seed a default credit as a side effect. The value is matched
        /// against inclusive Min/Max ranges in dictionary enumeration order, and the first hit
        /// wins. Neutral is returned when no range contains it.
        /// </summary>
        public FactionCreditLevel GetCreditLevelByFactionId(int factionId)
        {
            float creditByFactionId = this.GetCreditByFactionId(factionId);
            foreach (KeyValuePair<int, ConfigDataFactionCreditLevelInfo> pair in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataFactionCreditLevelInfo())
            {
                if ((pair.Value.MinValue <= creditByFactionId) && (creditByFactionId <= pair.Value.MaxValue))
                {
                    return pair.Value.FactionCreditLevel;
                }
            }
            return FactionCreditLevel.FactionCreditLevel_Neutral;                      
        }


        /// <summary>
        /// Uses the same range lookup as GetCreditLevelByFactionId but on a given integer. It reads
        /// and seeds no stored credit.
        /// </summary>
        public FactionCreditLevel GetCreditLevelByFactionCreditValue(int factionCreditValue)
        {
            foreach (KeyValuePair<int, ConfigDataFactionCreditLevelInfo> pair in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataFactionCreditLevelInfo())
            {
                if ((pair.Value.MinValue <= factionCreditValue) && (factionCreditValue <= pair.Value.MaxValue))
                {
                    return pair.Value.FactionCreditLevel;
                }
            }
            return FactionCreditLevel.FactionCreditLevel_Neutral;
        }

        /// <summary>
        /// Spreads one change over several factions. Each listed faction gets value times its
        /// factor, so value 10 with factor -0.5 subtracts 5. An unknown modify id changes nothing.
        /// </summary>
        public void ModifyFactionCreditByRelativeInfo(float value, int creditRelativeModifyId)
        {
            ConfigDataFactionCreditModifyRelativeInfo info = ConfigDataHelper.ConfigDataLoader.GetConfigDataFactionCreditModifyRelativeInfo(creditRelativeModifyId);
            if (info == null)
            {
                return;
            }

            foreach (var factionFactorPair in info.FactionFactorList)
            {
                this.ModifyFactionCredit(factionFactorPair.factionId, value * factionFactorPair.factor);
            }
        }

        public float ModifyFactionCredit(int factionId, float addValue)
        {
            // The old credit and level are taken before any change so the level event can compare
            // against them later.
            float creditByFactionId = this.GetCreditByFactionId(factionId);
            FactionCreditLevel creditLevelByFactionId = this.GetCreditLevelByFactionId(factionId);
            float factionCredit = 0f;
            // Changes smaller than 0.01 in size return the current credit with no store, hook or
            // events.
            if (Math.Abs(addValue) < 0.01)
            {
                return creditByFactionId;
            }

            if (addValue > 0f)
            {
                // Clamps at the top. With a max of 1000, credit 950 and add 100, 950 >= 900 holds,
                // so the result is 1000 rather than 1050.
                if (creditByFactionId >= (FactionCreditMax - addValue))
                {
                    factionCredit = FactionCreditMax;
                }
                else
                {
                    factionCredit = creditByFactionId + addValue;
                }
            }
            else
            {
                float f = -1f * addValue;
                // Clamps at the bottom. With a min of -1000, credit -950 and add -100, -950 >=
                // -900 fails, so the result is -1000.
                if (creditByFactionId >= (f + FactionCreditMin))
                {
                    factionCredit = creditByFactionId - f;
                }
                else
                {
                    factionCredit = FactionCreditMin;
                }
            }

            this.UpdateFactionCredit(factionId, factionCredit);
            // The hook gets the credit truncated toward zero, so 99.7 arrives as 99.
            this.OnFactionCreditValueChanged(factionId, (int) factionCredit);

            if (this.EventOnFactionCreditValueChanged != null)
            {
                this.EventOnFactionCreditValueChanged(factionId, factionCredit);
            }
            // Recomputes the level from the stored new value. The level event fires only when it
            // differs from the level before the change, and it carries the new credit value.
            if (creditLevelByFactionId != this.GetCreditLevelByFactionId(factionId))
            {
                if (this.EventOnFactionCreditLevelChanged != null)
                {
                    this.EventOnFactionCreditLevelChanged(factionId, factionCredit);
                }
            }

            return factionCredit;
        }

        protected void UpdateFactionCredit(int factionId, float factionCredit)
        {
            this.m_dc.UpdateFactionCredit(factionId, factionCredit);
        }

        public bool CheckStationOpPermissionByFaction(int factionId, StationOpPermissionType permissionType)
        {
            return true;
        }

        /// <summary>
        /// Maps faction ids 11 to 17 (0x10 and 0x11 are 16 and 17) onto grand factions. Every other
        /// id gives GrandFaction_Invalid. GetFactionIdByGrandFaction is its inverse.
        /// </summary>
        public GrandFaction GetGrandFactionByFactionId(int factionId)
        {
            switch (factionId)
            {
                case 11:
                    return GrandFaction.GrandFaction_ECD;

                case 12:
                    return GrandFaction.GrandFaction_NEF;

                case 13:
                    return GrandFaction.GrandFaction_RS;

                case 14:
                    return GrandFaction.GrandFaction_OE;

                case 15:
                    return GrandFaction.GrandFaction_USG;

                case 0x10:
                    return GrandFaction.GrandFaction_CIV;

                case 0x11:
                    return GrandFaction.GrandFaction_TT;
            }
            return GrandFaction.GrandFaction_Invalid;
        }

        /// <summary>
        /// Returns 0 for GrandFaction_Invalid or any value not listed.
        /// </summary>
        public int GetFactionIdByGrandFaction(GrandFaction grandFaction)
        {
            switch (grandFaction)
            {
                case GrandFaction.GrandFaction_ECD:
                    return 11;

                case GrandFaction.GrandFaction_NEF:
                    return 12;

                case GrandFaction.GrandFaction_RS:
                    return 13;

                case GrandFaction.GrandFaction_OE:
                    return 14;

                case GrandFaction.GrandFaction_USG:
                    return 15;

                case GrandFaction.GrandFaction_CIV:
                    return 16;

                case GrandFaction.GrandFaction_TT:
                    return 17;
            }
            return 0;
        }

        /// <summary>
        /// Only five grand factions have a credit currency. CIV, TT and anything else return
        /// CurrencyType_Max.
        /// </summary>
        public CurrencyType GetFactionCurrencyByGrandFaction(GrandFaction grandFaction)
        {
            switch (grandFaction)
            {
                case GrandFaction.GrandFaction_ECD:
                    return CurrencyType.CurrencyType_CreditCurrency_ECD;

                case GrandFaction.GrandFaction_NEF:
                    return CurrencyType.CurrencyType_CreditCurrency_NEF;

                case GrandFaction.GrandFaction_RS:
                    return CurrencyType.CurrencyType_CreditCurrency_RS;

                case GrandFaction.GrandFaction_OE:
                    return CurrencyType.CurrencyType_CreditCurrency_OE;

                case GrandFaction.GrandFaction_USG:
                    return CurrencyType.CurrencyType_CreditCurrency_USG;
            }
            return CurrencyType.CurrencyType_Max;
        }

        /// <summary>
        /// Follows ParentFaction links until a faction whose parent is 0 and returns that faction's
        /// id. For example, if A's parent is B and B's parent is 0, the result is B. The walk is
        /// capped at one step per configured faction, so a loop in the links ends with 0. An id
        /// missing from config anywhere on the path also gives 0.
        /// </summary>
        public int GetTopParentFactionId(int factionId)
        {
            int num = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataFactionInfo().Count;

            for (int i = 0; i < num; i++)
            {
                ConfigDataFactionInfo configDataFactionInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataFactionInfo(factionId);
                if (configDataFactionInfo == null)
                {
                    return 0;
                }
                if (configDataFactionInfo.ParentFaction == 0)
                {
                    return factionId;
                }
                factionId = configDataFactionInfo.ParentFaction;
            }
            return 0;
        }

        public bool IsFactionCreditCurrency(CurrencyType type)
        {
            // Both bounds are exclusive, so the result depends on how CurrencyType orders its
            // members between those two values.
            if ((type > CurrencyType.CurrencyType_CreditCurrency_Neutral) && (type < CurrencyType.CurrencyType_CreditCurrency_ECD_Originium))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the top parent's credit, truncated to int, rather than the given faction's own.
        /// Every reward entry whose CreditNeed is strictly below that credit overwrites the result,
        /// so the last match in enumeration order wins. If no entry matches, the result is 0.
        /// </summary>
        public float GetFactionCreditFactor(int factionId)
        {
            float creditFactor = 0f;
            int factionCredit = (int) this.GetCreditByFactionId(this.GetTopParentFactionId(factionId));
            Dictionary<int, ConfigDataFactionCreditLevelRewardInfo> allConfigDataFactionCreditLevelRewardInfo = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataFactionCreditLevelRewardInfo();
            foreach (KeyValuePair<int, ConfigDataFactionCreditLevelRewardInfo> pair in allConfigDataFactionCreditLevelRewardInfo)
            {
                // This test is strict, so a credit exactly equal to CreditNeed does not earn that
                // factor. OnFactionCreditValueChanged, by contrast, uses >= when stamping rewards.
                if (factionCredit > pair.Value.CreditNeed)
                {
                    creditFactor = pair.Value.CreditFactor;
                }
            }
            return creditFactor;
        }

        /// <summary>
        /// Uses the same selection as GetFactionCreditFactor but returns the currency factor of the
        /// matching entry.
        /// </summary>
        public float GetFactionCreditCurrencyFactor(int factionId)
        {
            float creditCurrencyFactor = 0f;

            int factionCredit = (int) this.GetCreditByFactionId(this.GetTopParentFactionId(factionId));
            Dictionary<int, ConfigDataFactionCreditLevelRewardInfo> allConfigDataFactionCreditLevelRewardInfo = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataFactionCreditLevelRewardInfo();
            foreach (KeyValuePair<int, ConfigDataFactionCreditLevelRewardInfo> pair in allConfigDataFactionCreditLevelRewardInfo)
            {
                if (factionCredit > pair.Value.CreditNeed)
                {
                    creditCurrencyFactor = pair.Value.CreditCurrencyFactor;
                }
            }
            return creditCurrencyFactor;
        }

        /// <summary>
        /// After each change, it calls SetFactionCreditLevelRewardAchievedTime with the current
        /// server time for every reward level whose CreditNeed is at or below the new value. Levels
        /// reached earlier are therefore set again on every change, and levels now above the value
        /// are left as they are. Subclasses can override this hook.
        /// </summary>
        protected virtual void OnFactionCreditValueChanged(int factionId, int finalValue)
        {
            Dictionary<int, ConfigDataFactionCreditLevelRewardInfo> allConfigDataFactionCreditLevelRewardInfo = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataFactionCreditLevelRewardInfo();
            foreach (KeyValuePair<int, ConfigDataFactionCreditLevelRewardInfo> pair in allConfigDataFactionCreditLevelRewardInfo)
            {
                if (finalValue >= pair.Value.CreditNeed)
                {
                    this.m_dc.SetFactionCreditLevelRewardAchievedTime(factionId, pair.Key, this.m_lbPlayerCtx.GetCurrServerTime());
                }
            }
        }

        /// <summary>
        /// Raised with the faction id and new credit only when a change moves the credit into a
        /// different level.
        /// </summary>
        public event Action<int, float> EventOnFactionCreditLevelChanged;

        /// <summary>
        /// Raised with the faction id and the clamped new credit after every change that is not
        /// skipped as too small.
        /// </summary>
        public event Action<int, float> EventOnFactionCreditValueChanged;

        /// <summary>
        /// The clamp limits loaded in Initialize. They are stored as ints and compared with float
        /// credits.
        /// </summary>
        private int FactionCreditMax;
        private int FactionCreditMin;
        protected ILBPlayerContext m_lbPlayerCtx;
        /// <summary>
        /// The container holding the per-faction credit values and reward times. It is set in
        /// Initialize and used by every read and write.
        /// </summary>
        protected ICharacterFactionDataContainer m_dc;
    }
}
