namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// How a star map is opened. Normal opens it without centring on a given solar system.
    /// </summary>
    public enum StarMapMode
    {
        Normal = 0,
    }
}
