/*
 * Client-side guild benefits component that reads benefit entries from the owner's guild data
 * container and filters them by the player's join time. It also applies server updates back to
 * that container. Refresh and receive calls forward list replacements and per-user receipts to the
 * container. The query methods walk the container's full benefit list on every call, and
 * GetBenefitsList reads the entries and the version together under a lock on this object.
 */
namespace EllaLio.ProjectX.Common.Client
{
    using ConfigData;
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class GuildCompBenefitsClient : GuildCompBenefitsBase, IGuildCompBenefitsClient, IGuildCompBenefitsBase, IGuildBenefitsClient, IGuildBenefitsBase
    {
        protected IGuildClientCompOwner m_owner;

        public GuildCompBenefitsClient(IGuildClientCompOwner owner) : base(owner)
        {
            this.m_owner = owner;
        }

        /// <summary>
        /// Adds the container's list version to the number of benefits whose received list contains
        /// gameUserId. For example, version 12 with the user present in 3 received lists gives 15,
        /// so the result changes when either the list version or this user's receipts change.
        /// </summary>
        public int GetFinalBenefitsListVersion(string gameUserId)
        {
            int benefitsListVersion = this.DC.GetBenefitsListVersion();
            int receivedCount = 0;
            using (List<GuildBenefitsInfoBase>.Enumerator enumerator = this.DC.GetAllBenefitsList().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    GuildBenefitsInfoBase current = enumerator.Current;
                    if (current.m_receivedGameUserIdList.Contains(gameUserId))
                    {
                        receivedCount++;
                    }
                }
            }
            return (benefitsListVersion + receivedCount);
        }

        public void RefreshBenefitsList(List<GuildBenefitsInfoBase> benefitsList, int listVersion)
        {
            this.DC.RefreshBenefitsList(benefitsList, listVersion);
        }

        public void BenefitsReceive(ulong benefitsInstanceId, string gameUserId)
        {
            this.DC.AddUserToBenefitsReceivedList(gameUserId, benefitsInstanceId);
        }

        /// <summary>
        /// Common benefits count only if created at or after selfJoinTime. Information-point
        /// benefits are all kept, for sovereignty the last matching entry wins, and other types are
        /// dropped. The outputs are set before the lock, and the version is read inside the same
        /// lock as the entries.
        /// </summary>
        public void GetBenefitsList(out List<GuildCommonBenefitsInfo> commonBenefitsList, out GuildSovereigntyBenefitsInfo sovereigntyBenefits, out List<GuildInformationPointBenefitsInfo> informationPointBenefitsList, DateTime selfJoinTime, out int benefitsListVersion)
        {
            commonBenefitsList = new List<GuildCommonBenefitsInfo>();
            sovereigntyBenefits = null;
            informationPointBenefitsList = new List<GuildInformationPointBenefitsInfo>();
            lock (this)
            {
                using (List<GuildBenefitsInfoBase>.Enumerator enumerator = this.DC.GetAllBenefitsList().GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        GuildBenefitsInfoBase current = enumerator.Current;
                        GuildBenefitsType type = current.m_type;
                        if (type == GuildBenefitsType.GuildBenefitsType_Common)
                        {
                            if (current.m_createTime >= selfJoinTime)
                            {
                                commonBenefitsList.Add(current as GuildCommonBenefitsInfo);
                            }
                        }
                        else if (type != GuildBenefitsType.GuildBenefitsType_Sovereignty)
                        {
                            if (type == GuildBenefitsType.GuildBenefitsType_InformationPoint)
                            {
                                informationPointBenefitsList.Add(current as GuildInformationPointBenefitsInfo);
                            }
                        }
                        else
                        {
                            sovereigntyBenefits = current as GuildSovereigntyBenefitsInfo;
                        }
                    }
                }
                benefitsListVersion = this.DC.GetBenefitsListVersion();
            }
        }

        /// <summary>
        /// Returns true at the first benefit that passes its time rule and whose received list is
        /// empty for all users, not only the asking one. Common benefits, told apart by runtime
        /// class, need a creation time at or after joining. Information-point and sovereignty
        /// benefits, told apart by m_type, need the hours since joining to reach the absolute
        /// configured value: a setting of 24 skips them for a player who joined 10 hours ago.
        /// </summary>
        public bool HasBenefitsAvailable(DateTime currServerTime, DateTime selfJoinTime)
        {
            foreach (GuildBenefitsInfoBase benefits in this.DC.GetAllBenefitsList())
            {
                if (!(benefits is GuildCommonBenefitsInfo))
                {
                    if ((benefits.m_type == GuildBenefitsType.GuildBenefitsType_InformationPoint) || (benefits.m_type == GuildBenefitsType.GuildBenefitsType_Sovereignty))
                    {
                        int requiredHours = Math.Abs(ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_GuildBenefitsAfterJoinHours).Value);
                        if ((currServerTime - selfJoinTime).TotalHours < requiredHours)
                        {
                            continue;
                        }
                    }
                }
                else if (benefits.m_createTime < selfJoinTime)
                {
                    continue;
                }
                if (benefits.m_receivedGameUserIdList.Count == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Resolved from the owner on every access rather than cached.
        /// </summary>
        protected IGuildDataContainerClient DC =>
            this.m_owner.GetGuildDataContainer();
    }
}
