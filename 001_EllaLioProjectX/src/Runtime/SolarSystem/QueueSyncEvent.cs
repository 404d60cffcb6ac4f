using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// A sync event held back until every space object it names has finished creating in the ship
    /// layer. The meaning of the parameters depends on the event type.
    /// </summary>
    public class QueueSyncEvent
    {
        public QueueSyncEventType EventType;
        public List<uint> m_clientObjIdList = new List<uint>();
        public List<object> m_paramList = new List<object>();
    }
}
