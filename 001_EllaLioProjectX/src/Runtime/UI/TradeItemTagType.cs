namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Trade menu categories that are shown but cannot be opened: a type menu entry whose type id
    /// is one of these ignores clicks. The type ids of the trade menu are NormalItemType values.
    /// </summary>
    public enum TradeItemTagType
    {
        // Chosen: no code or data gives these numbers; they follow NormalItemType's last value
        // (34) so that no item type's menu entry is taken for one of them.
        Estimate = 35,
        Mould = 36,
    }
}
