/*
 * Outcome codes for buying recharge goods, numbered 1 to 6 so that a default of 0 matches none of
 * them, and a byte-sized compression enum.
 */
namespace EllaLio.ProjectX.Runtime
{
    public enum PurchaseRechargeGoodsResult
    {
        PaymentNotReady = 1,
        CantGetRechargeGoodsInfo = 2,
        CantPurchase = 3,
        Success = 4,
        Fail = 5,
        Cancel = 6,
    }

    public enum VoiceChatCompressionType : byte
    {
        Speex,
    }
}
