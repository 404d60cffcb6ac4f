/*
 * Tracks a player's PVP criminal state (a numeric criminal level, plus just-crime and
 * criminal-hunter flags with timeouts), stored in the PVP data container from the player context.
 * Initialize must run before PostInitialize, which makes each completed quest lower the criminal
 * level by that quest's configured amount. Level changes raise EventOnContinousCriminalSet or
 * EventOnContinousCriminalUnSet when they cross 5, and DecCriminalLevel also reports through
 * EventOnCriminalLevelUpdate.
 */
using System;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using UnityEngine;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockCharacterPVPBase
    {
        private ILBPlayerContext m_lbPlayerCtx;
        private ICharacterPVPContainer m_dc;

        public LogicBlockCharacterPVPBase()
        {
        }

        public bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            this.m_lbPlayerCtx = lbPlayerCtx;
            this.m_dc = lbPlayerCtx.GetCharacterPVPDC();
            return true;
        }

        public bool PostInitialize()
        {
            this.m_lbPlayerCtx.GetLBQuest().EventOnQuestComplete += OnQuestComplete;
            return true;
        }

        public PlayerPVPInfo GetReadOnlyPlayerPVPInfo()
        {
            return this.m_dc.GetPlayerPVPInfo();
        }

        #region CriminalLevel
        public float GetCriminalLevel()
        {
            return this.m_dc.GetPlayerPVPInfo().m_criminalLevel;
        }

        /// <summary>
        /// reduceValue ends up holding the new level, not the amount removed. It is the current
        /// level minus value, floored at 0 and capped at 10, and value then becomes old level minus
        /// new level. Example: level 7 with value 3 stores 4 and reports 3; level 15 with value 2
        /// stores 10 and reports 5.
        /// </summary>
        public void DecCriminalLevel(float value)
        {
            var curcrimLvl = GetCriminalLevel();
            float reduceValue = 0;
            if (curcrimLvl < value)
            {
                reduceValue = 0;
                value = curcrimLvl;
            }
            else
            {
                reduceValue = curcrimLvl - value;
                value = value;
            }

            reduceValue = Math.Max(reduceValue, 0f);
            reduceValue = Math.Min(10, reduceValue);
            value = curcrimLvl - reduceValue;
            this.m_dc.UpdateCriminalLevel(reduceValue);
            if (null != EventOnCriminalLevelUpdate)
            {
                EventOnCriminalLevelUpdate(value);
            }

            // Crossing 5 in either direction fires the matching event; staying on one side fires
            // neither.
            if (curcrimLvl >= 5 && reduceValue < 5)
            {
                if (null != EventOnContinousCriminalUnSet)
                {
                    EventOnContinousCriminalUnSet();
                }
            }

            if (curcrimLvl < 5 && reduceValue >= 5)
            {
                if (null != EventOnContinousCriminalSet)
                {
                    EventOnContinousCriminalSet();
                }
            }
        }

        /// <summary>
        /// Writes only when the level changes, and fires only the Set/UnSet events on crossing 5;
        /// EventOnCriminalLevelUpdate is not raised here.
        /// </summary>
        public void UpdateCriminalLevel(float value)
        {
            var curcrimLvl = GetCriminalLevel();
            if (curcrimLvl != value)
            {
                this.m_dc.UpdateCriminalLevel(value);
                if (curcrimLvl < 5 && value >= 5)
                {
                    if (null != EventOnContinousCriminalSet)
                    {
                        EventOnContinousCriminalSet();
                    }
                }

                if (curcrimLvl >= 5 && value < 5)
                {
                    if (null != EventOnContinousCriminalUnSet)
                    {
                        EventOnContinousCriminalUnSet();
                    }
                }
            }
        }

        public bool IsJustCrime()
        {
            return this.m_dc.GetPlayerPVPInfo().m_isJustCrime;
        }

        public DateTime? GetJustCrimeTimeOut()
        {
            return this.m_dc.GetPlayerPVPInfo().m_justCrimeTimeOut;
        }

        public bool IsCriminalHunter()
        {
            return this.m_dc.GetPlayerPVPInfo().m_isCriminalHunter;
        }

        public DateTime? GetCriminalHunterTimeOut()
        {
            return this.m_dc.GetPlayerPVPInfo().m_criminalHunterTimeOut;
        }

        /// <summary>
        /// Writes when the flag changes, or whenever it is set true, so a true call refreshes the
        /// timeout; false while already false does nothing. endTime is taken as DateTime ticks.
        /// </summary>
        public void UpdateJustCrime(bool isJustCrime, long endTime)
        {
            if (isJustCrime != IsJustCrime()
                || isJustCrime == true)
            {
                this.m_dc.UpdateJustCrime(isJustCrime, new DateTime(endTime));
            }
        }

        public void UpdateCriminalHunter(bool isCriminalHunter, long endTime)
        {
             if (isCriminalHunter != IsCriminalHunter()
                || isCriminalHunter == true)
            {
               this.m_dc.UpdateCriminalHunter(isCriminalHunter, new DateTime(endTime)); 
            }   
        }
        #endregion CriminalLevel

        #region Events

        /// <summary>
        /// Each completed quest passes its configured ReduceCriminalLevel to DecCriminalLevel.
        /// </summary>
        private void OnQuestComplete(LBProcessingQuestBase quest)
        {
            DecCriminalLevel(quest.GetConfInfo().ReduceCriminalLevel);
        }

        /// <summary>
        /// Carries the amount DecCriminalLevel took off the level, not the new level.
        /// </summary>
        public event Action<float> EventOnCriminalLevelUpdate;

        public event Action EventOnContinousCriminalSet;

        public event Action EventOnContinousCriminalUnSet;

        #endregion
    }
}
