namespace EllaLio.ZendaNex.Runtime.Scene
{
    /// <summary>
    /// A UI layer for popup windows; tasks name it as their layer's type and the task loader
    /// creates the layer as this type.
    /// </summary>
    public class PopUILayer : UISceneLayer
    {
    }
}
