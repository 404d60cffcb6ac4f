namespace EllaLio.ZendaNex.Runtime.Scene
{
    /// <summary>
    /// A UI layer for the mask that covers what lies under a popup; tasks name it as their layer's type and the task loader
    /// creates the layer as this type.
    /// </summary>
    public class MaskLayer : UISceneLayer
    {
    }
}
