namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    /// <summary>
    /// Whose IFF range an enter-IFF notice is about (see CommonFunction.GetIFFKindByEnterParam).
    /// </summary>
    public enum IFFKind
    {
        None = 0,
        PlayerSelf = 1,
    }
}
