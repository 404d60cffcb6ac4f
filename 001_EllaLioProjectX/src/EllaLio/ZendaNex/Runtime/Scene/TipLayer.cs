namespace EllaLio.ZendaNex.Runtime.Scene
{
    /// <summary>
    /// A UI layer for tips shown over the screens; tasks name it as their layer's type and the task loader
    /// creates the layer as this type.
    /// </summary>
    public class TipLayer : UISceneLayer
    {
    }
}
