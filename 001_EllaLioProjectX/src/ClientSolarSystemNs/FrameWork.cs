namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    /// <summary>
    /// Client framework services the solar system code reaches directly.
    /// </summary>
    public static class FrameWork
    {
        private static readonly UISoundPlayer s_audioMan = new UISoundPlayer();

        public static UISoundPlayer AudioMan
        {
            get { return s_audioMan; }
        }
    }
}
