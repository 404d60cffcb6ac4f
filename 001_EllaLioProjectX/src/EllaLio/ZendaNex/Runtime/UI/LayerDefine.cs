namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// Names of the standard UI layers a task stacks: the backgrounds, the shared ship bag UI,
    /// the mask and the main screen.
    /// </summary>
    public static class LayerDefine
    {
        public const string ShipBagBackground = "ShipBagBackground";
        public const string MainBackground = "MainBackground";
        public const string ShipBagCommonUI = "ShipBagCommonUI";
        public const string Mask = "Mask";
        public const string Main = "Main";
    }
}
