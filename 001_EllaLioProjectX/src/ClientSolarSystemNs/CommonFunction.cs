namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    /// <summary>
    /// Helpers of the client solar system. An enter-IFF notice packs two values in one int: the
    /// lowest bit is 1 when the target entered the range and 0 when it left, the bits above it
    /// hold the IFFKind. PlayerSelf entering is 3, PlayerSelf leaving is 2.
    /// </summary>
    public static class CommonFunction
    {
        public static int GetIFFKindByEnterParam(int enterParam)
        {
            return enterParam >> 1;
        }

        public static int GetIFFEnterdByEnterParam(int enterParam)
        {
            return enterParam & 1;
        }
    }
}
