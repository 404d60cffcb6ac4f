namespace EllaLio.ZendaNex.Runtime.Scene
{
    /// <summary>
    /// A UI layer for the background behind the ship bag screens; tasks name it as their layer's type and the task loader
    /// creates the layer as this type.
    /// </summary>
    public class ShipBagBackgroundLayer : UISceneLayer
    {
    }
}
