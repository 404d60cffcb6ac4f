namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The index of each layer in the new ship screen's layer list.
    /// </summary>
    public enum LayerDescIndexDefine
    {
        MainLayer = 0,
        ThreeDModelView = 1,
    }
}
