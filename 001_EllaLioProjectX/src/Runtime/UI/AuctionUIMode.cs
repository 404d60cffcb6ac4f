namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The auction screen's modes; a member's name is the mode string AuctionUITask registers
    /// (AuctionUITask.UIModeBuy, AuctionUITask.UIModeSell).
    /// </summary>
    public enum AuctionUIMode
    {
        Mode_Buy,
        Mode_Sell,
    }
}
