namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// The LOD levels a space object's dispatch switches between; the level number indexes the
    /// per-level controller arrays, so NotExist is also their length.
    /// </summary>
    public class LODPropDefine
    {
        public enum LODLevel
        {
            FullMesh = 0,
            LowMesh = 1,
            Nothing = 2,
            NotExist = 3,
        }
    }
}
