namespace DynamicFogAndMist
{
    /// <summary>
    /// The fog variants of the Dynamic Fog and Mist effect.
    /// </summary>
    public enum FOG_TYPE
    {
        DesktopFogPlusWithSkyHaze,
        DesktopFogPlusOrthogonal,
        MobileFogSimple,
        MobileFogBasic,
        MobileFogOrthogonal,
    }
}
