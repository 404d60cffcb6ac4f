/*
 * Single callback telling a listener that a space object was removed from its space.
 */
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    ///
    /// space对象的事件监听器接口，抽象出来space对应的这些事件是解除ClientSpace和UI层原本间的耦合
    /// 
    public interface IClientSpaceObjectEventListener
    {
        void OnRemovedFromSpace(ClientSpaceObject obj);
    }
}
