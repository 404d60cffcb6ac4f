namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// The effect the server asks a celestial body (planet, planet-like building) to play; sent as
    /// an int. A laser is the only weapon that hits celestial bodies, so a laser hit is the hit the
    /// bodies' own animation plays for.
    /// </summary>
    public enum CelestialEffectType
    {
        None = 0,
        OnHitByLaser = 1,
        OnHit = OnHitByLaser,
    }
}
