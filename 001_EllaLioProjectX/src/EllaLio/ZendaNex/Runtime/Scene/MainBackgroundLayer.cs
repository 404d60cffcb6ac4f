namespace EllaLio.ZendaNex.Runtime.Scene
{
    /// <summary>
    /// A UI layer for the background behind a task's main screen; tasks name it as their layer's type and the task loader
    /// creates the layer as this type.
    /// </summary>
    public class MainBackgroundLayer : UISceneLayer
    {
    }
}
