/*
 * Contract for handing out uint ids, taking them back, and stating a capacity.
 */
namespace EllaLio.ToolUtil
{
    public interface IIdFactory
    {
        uint AllocId();
        void FreeId(uint id);
        int MaxCount { get; }
    }
}
