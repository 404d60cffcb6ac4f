/*
 * Mirrors the player's stored monthly cards as wrappers that attach each card's config entry by
 * id. A wrapper can also turn that config's privileges into customized parameter entries. The
 * logic block builds the list from the container in Initialize, which must run before lookups.
 * AddRechargeMonthlyCard updates the container and the list together.
 */
using System.Collections.Generic;
using ConfigData = EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Common
{
    public class LBRechargeMonthlyCard
    {
        public RechargeMonthlyCardInfo m_readonlyInfo;
        public ConfigData.ConfigDataMonthlyCardInfo m_confInfo;

        /// <summary>
        /// The config entry is looked up once here, so a later config change is not seen by an
        /// existing wrapper.
        /// </summary>
        public LBRechargeMonthlyCard(RechargeMonthlyCardInfo info)
        {
            m_readonlyInfo = info;
            m_confInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataMonthlyCardInfo(info.m_id);
        }

        /// <summary>
        /// Builds a new list on each call, with one entry for each recognised privilege, in config
        /// order. The entry's value is P1 as a string: an ExtraAuctionSlotCount privilege with P1 =
        /// 2 gives id ExtraAuctionSlotCount and value "2". A card without config yields an empty
        /// list.
        /// </summary>
        public List<CustomizedParameterInfo> CustomizedParameterChangeList()
        {
            List<CustomizedParameterInfo> customizedParameterChangeList = new List<CustomizedParameterInfo>();
            if (m_confInfo != null)
            {
                foreach (var priviledge in m_confInfo.PriviledgeList)
                {
                    var infoTmp = new CustomizedParameterInfo();
                    // The names do not all line up: the wormhole entry count privilege maps to the
                    // wormhole play count parameter, and the tech speed-up percent maps to the
                    // tech upgrade speed-up percentage parameter.
                    switch (priviledge.PriviledgeType)
                    {
                        case ConfigData.MonthlyCardPriviledgeType.MonthlyCardPriviledgeType_ExtraAuctionSlotCount:
                            infoTmp.m_id = ConfigData.CustomizedParameter.CustomizedParameter_ExtraAuctionSlotCount;
                            infoTmp.m_value = priviledge.P1.ToString();
                            break;
                        case ConfigData.MonthlyCardPriviledgeType.MonthlyCardPriviledgeType_ExtraDailyShipSalvageCount:
                            infoTmp.m_id = ConfigData.CustomizedParameter.CustomizedParameter_ExtraDailyShipSalvageCount;
                            infoTmp.m_value = priviledge.P1.ToString();
                            break;
                        case ConfigData.MonthlyCardPriviledgeType.MonthlyCardPriviledgeType_ExtraDailyWormholeEntryCount:
                            infoTmp.m_id = ConfigData.CustomizedParameter.CustomizedParameter_ExtraDailyWormholePlayCount;
                            infoTmp.m_value = priviledge.P1.ToString();
                            break;
                        case ConfigData.MonthlyCardPriviledgeType.MonthlyCardPriviledgeType_TechSpeedUpPercent:
                            infoTmp.m_id = ConfigData.CustomizedParameter.CustomizedParameter_ExtraTechUpgradeSpeedupPercentage;
                            infoTmp.m_value = priviledge.P1.ToString();
                            break;
                        default:
                            // Privilege types not listed above produce no parameter entry and are
                            // dropped by the null check below.
                            infoTmp = null;
                            break;
                    }

                    if (infoTmp != null)
                    {
                        customizedParameterChangeList.Add(infoTmp);
                    }
                }
            }
            return customizedParameterChangeList;
        }

    }

    public class LogicBlockRechargeMonthlyCardBase
    {
        protected ILBPlayerContext m_lbPlayerCtx;
        protected IRechargeMonthlyCardDataContainer m_dc;
        /// <summary>
        /// Shared with derived classes. GetRechargeMonthlyCardList is virtual and by default
        /// returns this live instance.
        /// </summary>
        protected readonly List<LBRechargeMonthlyCard> m_lbRechargeMonthlyCardList;

        public LogicBlockRechargeMonthlyCardBase()
        {
            m_lbRechargeMonthlyCardList = new List<LBRechargeMonthlyCard>();
        }

        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_lbPlayerCtx = lbPlayerCtx;
            m_dc = lbPlayerCtx.GetRechargeMonthlyCardDC();
            InitLBRechargeMonthlyCardList();

            return true;
        }

        public virtual bool PostInitialize()
        {
            return true;
        }

        protected void InitLBRechargeMonthlyCardList()
        {
            // Clearing first lets a repeated Initialize rebuild the list without duplicates.
            m_lbRechargeMonthlyCardList.Clear();
            foreach (var monthlyCard in m_dc.GetRechargeMonthlyCardList())
            {
                m_lbRechargeMonthlyCardList.Add(new LBRechargeMonthlyCard(monthlyCard));
            }
        }

        /// <summary>
        /// Linear scan on the stored id; returns the first match, or null.
        /// </summary>
        public LBRechargeMonthlyCard GetRechargeMonthlyCard(int monthlyCardId)
        {
            foreach (var lbMonthlyCard in m_lbRechargeMonthlyCardList)
            {
                if (lbMonthlyCard.m_readonlyInfo.m_id == monthlyCardId)
                {
                    return lbMonthlyCard;
                }
            }
            return null;
        }

        public virtual List<LBRechargeMonthlyCard> GetRechargeMonthlyCardList()
        {
            return m_lbRechargeMonthlyCardList;
        }

        public int GetRechargeMonthlyCardVersion()
        {
            // The version comes from the container, not from the list held here.
            return m_dc.GetRechargeMonthlyCardListVersion();
        }

        public void AddRechargeMonthlyCard(RechargeMonthlyCardInfo monthlyCard)
        {
            // The container is written first, then the wrapper is appended, keeping both in step.
            m_dc.AddRechargeMonthlyCard(monthlyCard);
            m_lbRechargeMonthlyCardList.Add(new LBRechargeMonthlyCard(monthlyCard));
        }
    }
}
