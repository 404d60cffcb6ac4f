/*
 * Checks that a lerp move given zero time ends on a single Tick: the end event reports its
 * movement type, and the ship root ends up at the target.
 */
using EllaLio.ProjectX.Runtime.SolarSystem;
using UnityEngine;
using Xunit;

namespace ProjectX.Tests.Runtime
{
    public class ShipLocalMovementControllerTests
    {
        [Fact]
        public void AMoveWithNoTimeEndsOnItsFirstTickAtItsTarget()
        {
            var owner = new GameObject("ShipLocalMovement");
            var shipRoot = new GameObject("ShipRoot");
            // The owner sits at the origin, so the root's world z checked below equals its local
            // z.
            shipRoot.transform.SetParent(owner.transform, false);
            var ctrl = owner.AddComponent<ShipLocalMovementController>();
            ctrl.m_shipRoot = shipRoot;
            // Null until the end event fires, so a move that never ends fails the check.
            ShipLocalMovementController.MovementType? ended = null;
            ctrl.EventOnLocalMovementEnd += type => ended = type;

            ctrl.SetTargetLocalLocation(new Vector3(0f, 0f, 5f));
            ctrl.StartLocalMovement(ShipLocalMovementController.MovementType.LerpToTarget, 0f);
            ctrl.Tick();

            Assert.Equal(ShipLocalMovementController.MovementType.LerpToTarget, ended);
            Assert.Equal(5f, shipRoot.transform.position.z, 3);
            Object.Destroy(owner);
        }
    }
}
