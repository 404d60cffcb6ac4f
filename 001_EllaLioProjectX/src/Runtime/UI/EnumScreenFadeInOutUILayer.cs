namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The layers of the screen fade task, by their index in its layer list.
    /// </summary>
    public enum EnumScreenFadeInOutUILayer
    {
        ScreenFadeInOut = 0,
    }
}
