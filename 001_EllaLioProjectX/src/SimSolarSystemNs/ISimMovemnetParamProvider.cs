/*
 * Supplies movement values as doubles: inertia, cruise speeds, jump acceleration and jump speed,
 * plus whether ship movement is disabled.
 */
namespace EllaLio.ProjectX.SimSolarSystemNs
{
    public interface ISimMovemnetParamProvider
    {
        double GetInertiaParam();

        double GetMaxCruiseSpeed();

        double GetDefaultMaxCruiseSpeed();

        double GetJumpAccelerationParam();

        double GetJumpMaxSpeed();

        bool IsShipMoveDisabled();
    }
}
