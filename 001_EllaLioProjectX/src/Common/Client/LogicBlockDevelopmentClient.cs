/*
 * Checks whether the player can pay for a development project. The cost list from the config is
 * checked against store items and currencies. Then each item-filter cost is checked by walking the
 * item store. errCode reports the first failing cost-list check and stays 0 when only a filter
 * cost falls short.
 */
using EllaLio.ConfigData;
using EllaLio.Utils;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockDevelopmentClient : LogicBlockDevelopmentBase
    {
        public bool ProjectIDCanUse(int projectId, out int errCode)
        {
            errCode = 0;
            var projectInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDevelopmentProjectInfo(projectId);
            if (projectInfo == null)
            {
                // -1700 is returned when the project id has no config entry.
                errCode = -1700;
                return false;
            }

            foreach (var cost in projectInfo.DevelopmentCostList)
            {
                if (cost.CostType == CostType.CostType_Item)
                {
                    // For item costs, P1 is the store item type, P2 the id and P3 the count
                    // needed; any other cost type compares currency P1 against amount P2.
                    var storeItem = m_lbItemStore.GetMSStoreItemById((StoreItemType)cost.P1, cost.P2, true);
                    if (storeItem == null)
                    {
                        errCode = -1710;
                        return false;
                    }
                    else if (storeItem.GetItemCount() < cost.P3)
                    {
                        errCode = -1709;
                        return false;
                    }
                }
                else
                {
                    if (m_playerCtx.GetLBCharacter().GetCurrencyByType((CurrencyType)cost.P1) < (ulong)cost.P2)
                    {
                        errCode = -1426;
                        return false;
                    }
                }
            }
            var filterId = projectInfo.FilterID;
            foreach (var itemFilter in projectInfo.DevelopmentCostItemFilterList)
            {
                // countNeed starts fresh for each filter and is drawn down across matching items:
                // needing 5 with stacks of 3 and 4 takes 3, then 2, and reaches 0.
                var countNeed = itemFilter.CostNum;
                bool bFind = false;
                m_lbItemStore.ForeachItems(item => {
                    // Frozen items outside the base store never count toward a filter.
                    if (!item.IsInBaseStore() && item.IsFreezing())
                        return false;

                    int rank = 0;
                    if (CheckItemByFilter(item.GetInternalStoreItemInfo().m_itemInfo, filterId, itemFilter.Rank, itemFilter.SubRank, out rank))
                    {
                        var resultitemInfo = item.GetItemInfoCopy();
                        resultitemInfo.m_count = item.GetItemCount() >= countNeed ? countNeed : item.GetItemCount();
                        countNeed -= resultitemInfo.m_count;
                        if (countNeed <= 0)
                        {
                            bFind = true;
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    return false;
                });
                if (!bFind)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
