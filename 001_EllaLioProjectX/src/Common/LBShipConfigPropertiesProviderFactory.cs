namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Builds the config properties provider of a ship, in space or in the hangar.
    /// </summary>
    public static class LBShipConfigPropertiesProviderFactory
    {
        public static LBShipConfigPropertiesProvider CreateShipConfigPropertiesProvider(ILBSpaceShipBasic ownerShip)
        {
            return new LBShipConfigPropertiesProvider(ownerShip);
        }
    }
}
