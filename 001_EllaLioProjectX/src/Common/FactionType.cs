/*
 * Enum of three faction sides; Netrual is the default value 0.
 */
namespace EllaLio.ProjectX.Common
{
    public enum FactionType
    {
        Netrual,
        Defence,
        Offence,
    }
}
