namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// Layer names that several tasks give their layers and controllers; a name is a key within
    /// one task, so tasks may share them.
    /// </summary>
    public static class UILayerNames
    {
        public const string KttXTaskLayer = "KttXTaskLayer";
        public const string FunctionLayerName = "FunctionLayer";
    }
}
