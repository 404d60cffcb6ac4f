/*
 * Kinds of recharge goods, with values running 0 to 3; Max is 4, right after MonthlyCard.
 */
namespace EllaLio.ProjectX.Common
{
    public enum RechargeGoodsType:int
    {
        /// 非法的商品类型
        Invalid = 0,
        /// 物品
        Item,
        /// 礼包
        GiftPackage,
        /// 月卡
        MonthlyCard,
        Max,
    }
}
