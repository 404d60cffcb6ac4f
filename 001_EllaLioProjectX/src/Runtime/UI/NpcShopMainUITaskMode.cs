namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The npc shop screen's mode names, the same strings as NpcShopMainUITask's mode constants.
    /// </summary>
    public static class NpcShopMainUITaskMode
    {
        public const string NpcShopMainUITaskMode_Buy = NpcShopMainUITask.NpcShopMainUITaskMode_Buy;
        public const string NpcShopMainUITaskMode_SellFromItemStore = NpcShopMainUITask.NpcShopMainUITaskMode_SellFromItemStore;
        public const string NpcShopMainUITaskMode_SellFromShipStore = NpcShopMainUITask.NpcShopMainUITaskMode_SellFromShipStore;
    }
}
