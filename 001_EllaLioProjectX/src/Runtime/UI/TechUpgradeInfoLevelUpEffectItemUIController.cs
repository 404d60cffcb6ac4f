namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// One effect row of the tech upgrade info screen: the property's name with its value at the
    /// current and the next level, or its full value at the top level. The row is laid out as the
    /// simple info's.
    /// </summary>
    public class TechUpgradeInfoLevelUpEffectItemUIController : TechUpgradeSimpleInfoLevelUpEffectItemUIController
    {
    }
}
