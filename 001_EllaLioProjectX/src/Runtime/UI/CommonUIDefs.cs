namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The names and sorting shared by tasks that show a single main layer.
    /// </summary>
    public static class CommonUIDefs
    {
        public const string MainLayerName = "MainLayer";
        public const int MainLayerSortingOrder = 0;
    }
}
