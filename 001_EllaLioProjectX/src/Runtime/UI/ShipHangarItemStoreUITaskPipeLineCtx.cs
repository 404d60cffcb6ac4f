/*
 * A UI pipeline context that carries two list start indices; Clear resets both to 0 after clearing
 * the base state.
 */
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ShipHangarItemStoreUITaskPipeLineCtx : UITaskPipeLineCtx
    {
        public int m_motherShipItemListStartIndex = 0;
        public int m_hangarShipItemListStartIndex = 0;

        public override void Clear()
        {
            // The base state is cleared first, then the two indices go back to their initial
            // values.
            base.Clear();

            m_motherShipItemListStartIndex = 0;
            m_hangarShipItemListStartIndex = 0;
        }
    }
}
