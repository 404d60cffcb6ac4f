/*
 * Returns the client custom data container, which holds read markers and keyed custom values.
 */
namespace EllaLio.ProjectX.Common.Client
{
    public interface ILBClientCustomDataDCProvider
    {
        IClientCustomDataContainer GetClientCustomDataDC();
    }
}
