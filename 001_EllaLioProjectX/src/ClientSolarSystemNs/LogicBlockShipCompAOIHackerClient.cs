/*
 * Forwards state changes of ships in view to the owner ship and to every target in its AOI.
 * OnObjEnterView subscribes four handlers on a ship's logic object, and OnObjLeaveView
 * unsubscribes the same four, so the two calls pair up for each ship. Objects that are not ships
 * are ignored. Initialize must run before any event fires, because every handler uses the stored
 * owner.
 */
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public class LogicBlockShipCompAOIHackerClient
    {
        /// <summary>
        /// Set by Initialize. Every handler dereferences it and asks it for its AOI component.
        /// </summary>
        protected ILBInSpaceShip m_ownerShip;

        public LogicBlockShipCompAOIHackerClient()
        {
        }
        public bool Initialize(ILBInSpaceShip ownerShip)
        {
            m_ownerShip = ownerShip;
            return true;
        }

        public bool PostInitialize()
        {
            return true;
        }

        public void OnObjEnterView(ClientSpaceObject obj)
        {
            var shipObj = obj as ClientSpaceShip;
            if (shipObj != null)
            {
                shipObj.GetLBSpaceObject().RegEventOnInvsibleStart(OnAOIShipInvisbleStart);
                shipObj.GetLBSpaceObject().RegEventOnInvsibleEnd(OnAOIShipInvisibleEnd);
                shipObj.GetLBSpaceObject().RegEventOnBlinkEnd(OnAOIShipBlinkEnd);
                shipObj.GetLBSpaceObject().RegEventOnEnterHighSpeedJumping(OnAOIShipEnterHighSpeedJumping);
            }
        }

        public void OnObjLeaveView(ClientSpaceObject obj)
        {
            var shipObj = obj as ClientSpaceShip;
            if (shipObj != null)
            {
                shipObj.GetLBSpaceObject().UnregEventInvsibleStart(OnAOIShipInvisbleStart);
                shipObj.GetLBSpaceObject().UnregEventInvsibleEnd(OnAOIShipInvisibleEnd);
                shipObj.GetLBSpaceObject().UnregEventOnBlinkEnd(OnAOIShipBlinkEnd);
                shipObj.GetLBSpaceObject().UnregEventOnEnterHighSpeedJumping(OnAOIShipEnterHighSpeedJumping);
            }
        }

        /// <summary>
        /// Like the three handlers below, this one notifies the owner first and then each target
        /// currently in the owner's AOI, passing along the ship whose state changed.
        /// </summary>
        protected void OnAOIShipInvisbleStart(ILBInSpaceShip invisibleShip)
        {
            m_ownerShip.OnOtherTargetInvisibleStart(invisibleShip);

            var aoi = m_ownerShip.GetLBAOI();
            var targetList = aoi.GetCurrInterestTargetList();
            foreach (var target in targetList)
            {
                target.OnOtherTargetInvisibleStart(invisibleShip);
            }
        }

        protected void OnAOIShipInvisibleEnd(ILBInSpaceShip invisibleShip)
        {
            m_ownerShip.OnOtherTargetInvisibleEnd(invisibleShip);

            var aoi = m_ownerShip.GetLBAOI();
            var targetList = aoi.GetCurrInterestTargetList(); 
            foreach (var target in targetList)
            {
                target.OnOtherTargetInvisibleEnd(invisibleShip);
            }
        }

        /// <summary>
        /// Raised when a ship enters high-speed jumping. The owner and the targets receive it as
        /// OnOtherTargetJump.
        /// </summary>
        protected void OnAOIShipEnterHighSpeedJumping(ILBInSpaceShip jumpingShip)
        {
            m_ownerShip.OnOtherTargetJump(jumpingShip);

            var aoi = m_ownerShip.GetLBAOI();
            var targetList = aoi.GetCurrInterestTargetList(); 
            foreach (var target in targetList)
            {
                target.OnOtherTargetJump(jumpingShip);
            }
        }

        /// <summary>
        /// Raised when a blink ends, not when it starts, and forwarded as OnOtherTargetBlink.
        /// </summary>
        protected void OnAOIShipBlinkEnd(ILBInSpaceShip blinkShip)
        {
            m_ownerShip.OnOtherTargetBlink(blinkShip);

            var aoi = m_ownerShip.GetLBAOI();
            var targetList = aoi.GetCurrInterestTargetList(); 
            foreach (var target in targetList)
            {
                target.OnOtherTargetBlink(blinkShip);
            }
        }
    }
}
