using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A config id with a level, such as a learnt skill or a tech.
    /// </summary>
    [Serializable]
    public class IdLevelInfo
    {
        public int ID;
        public int Level;
    }
}
