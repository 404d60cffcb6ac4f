/*
 * Callbacks a movement module raises: the current movement is done, speed crosses a notify point
 * up or down, and the two Arround-target transitions, each with a radius and a target id.
 */
namespace EllaLio.ProjectX.SimSolarSystemNs
{
    public interface ISimMovementModuleEventListener
    {
        void OnCurrMovementCompleted();

        void OnCrossNotifySpeed(bool up);

        void OnArroundTargetMovementModuleStartToCloseToTarget(double radius, uint targetObjId);

        void OnArroundTargetMovementModuleStartToArroundToTarget(double radius, uint targetObjId);
    }
}
