/*
 * Services a simulated object takes from its space: typed lookup by id or configuration id, tick
 * sequence, time and frame size, a standalone location, and a double.
 */
namespace EllaLio.ProjectX.SimSolarSystemNs
{
    public interface ISimSpaceHelper
    {
        /// <summary>
        /// The where clause limits T to SimSpaceObject or a subtype of it.
        /// </summary>
        T GetObjectById<T>(uint id)
            where T : SimSpaceObject;

        T GetObjectByGDBId<T>(int gdbConfId)
            where T : SimSpaceObject;

        uint GetTickSeq();

        uint GetCurrTickTime();

        uint GetTickFrameSize();

        Dest.Math.Vector3D GetRandomStandaloneLocation4SpaceObject();

        double NextDouble();
    }
}
