/*
 * Player-ship subclass that adds no members to the in-space ship properties calculator.
 */
namespace EllaLio.ProjectX.Common
{
    [System.Serializable]
    public class LogicBlockPlayerShipCompInSpacePropertiesCalc : LogicBlockShipCompInSpacePropertiesCalc
    {
    }
}
