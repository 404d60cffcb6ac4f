namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// The role of a task's layer, from the background up to the layer that blocks input.
    /// </summary>
    public enum UILayerType
    {
        None,
        BackgroundLayer,
        SceneLayer,
        CommonLayer,
        TipLayer,
        ForbiddenInputLayer,
    }
}
