/*
 * Guild benefits keyed by UInt64 instance id: add, remove, list all, record which user received
 * one, and a version number for the list.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildBenefitsDataContainer
    {
        GuildBenefitsInfoBase GetBenefits(UInt64 instanceId);

        List<GuildBenefitsInfoBase> GetAllBenefitsList();

        void AddUserToBenefitsReceivedList(string gameUserId, UInt64 benefitsInstanceId);

        // 等列表有修改时，更新这个版本号，比较时更方便
        int GetBenefitsListVersion();

        void AddBenefits(GuildBenefitsInfoBase benefits);

        void RemoveBenefits(UInt64 instanceId);
    }
}
