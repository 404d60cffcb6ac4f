using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Property ids named by the source that grants them, as plain ints for the int overloads
    /// of CalcPropertiesById.
    /// </summary>
    public static class PropertiesSource
    {
        /// <summary>
        /// The delegate mission slots the mother ship techs add to the default count.
        /// </summary>
        public const int MotherShipTech_DelegateMissionCount = (int)PropertiesId.PropertiesId_MotherShipTechDelegateMissionCount;
    }
}
