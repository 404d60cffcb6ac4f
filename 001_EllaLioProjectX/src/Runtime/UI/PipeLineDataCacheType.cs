namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The bits of the NPC shop screen's update mask, by what its data cache and view rebuild
    /// for them. They are the indices the shop's pipeline masks set (see NpcShopMainUITask):
    /// 1 clears the selection (on the first run and after a completed trade), 2 the item list of
    /// the current mode (also after sorting or filtering), 3 the sale mode parts, 4 the
    /// categories, 6 the selected list, and 8 marks a return from a detail screen that keeps data
    /// and view as they are.
    /// </summary>
    public static class PipeLineDataCacheType
    {
        public const int BuyModeChanged = 2;
        public const int SaleModeChanged = 3;
        public const int UpdateNpcShopItemCategoryArray = 4;
        public const int UpdateSelectedItemList = 6;
        public const int CleanAllSelectedItem = 1;
        public const int AllData = 8;
    }
}
