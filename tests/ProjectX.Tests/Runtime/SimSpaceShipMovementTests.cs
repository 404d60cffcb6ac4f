using System;
using System.Collections.Generic;
using Dest.Math;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.SimSolarSystemNs;
using Xunit;

namespace ProjectX.Tests.Runtime
{
    public class SimSpaceShipMovementTests
    {
        private const double MaxSpeed = 300.0;
        private const double Inertia = 2.0;
        private const uint FrameSize = 100;

        private class ShipParams : ISimMovemnetParamProvider
        {
            public double GetInertiaParam() { return Inertia; }
            public double GetMaxCruiseSpeed() { return MaxSpeed; }
            public double GetDefaultMaxCruiseSpeed() { return MaxSpeed; }
            public double GetJumpAccelerationParam() { return 1.0; }
            public double GetJumpMaxSpeed() { return MaxSpeed * 100; }
            public bool IsShipMoveDisabled() { return false; }
        }

        private class ShipEvents : ISimSpaceShipEventListener
        {
            public readonly List<SimSpaceShip.MoveCmd.CmdType> Completed = new List<SimSpaceShip.MoveCmd.CmdType>();

            public void OnMoveCmdComplete(SimSpaceShip.MoveCmd.CmdType cmdType, SimSpaceShip.MoveCmd moveCmd)
            {
                Completed.Add(cmdType);
            }

            public void OnStartJumpPrepare() { }
            public void OnJumpPrepareEnd() { }
            public void OnStartJumping(Vector3D dest) { }
            public void OnEnterHighSpeedJumping() { }
            public void OnLeaveHighSpeedJumping() { }
            public void OnArroundTargetMovementModuleStartToCloseToTarget(double radius, uint targetObjId) { }
            public void OnArroundTargetMovementModuleStartToArroundToTarget(double radius, uint targetObjId) { }
            public void OnHoldMoveStateEnd() { }
        }

        // A ship at the origin facing +z in a solar system that runs 100 ms frames from time 0.
        private static SimSpaceShip MakeShip(out SimSolarSystem solarSystem, ShipEvents events)
        {
            solarSystem = new SimSolarSystem();
            Assert.True(solarSystem.Initlize(new GDBSolarSystemInfo { Id = 1 }, 1024, FrameSize, 0, true));
            var ship = new SimSpaceShip(7, null, null,
                new SimSpaceShipInstanceInfo(Vector3D.zero, Quaternion.identity), new ShipPoseRequest(),
                events, solarSystem, new ShipParams());
            Assert.True(solarSystem.AddSpaceObject(ship));
            return ship;
        }

        [Fact]
        public void ShipSentAlongItsNoseSpeedsUpTowardMaxSpeedOnAStraightLine()
        {
            var events = new ShipEvents();
            SimSolarSystem solarSystem;
            var ship = MakeShip(out solarSystem, events);

            ship.SetMoveCmd(new SimSpaceShip.MoveCmd
            {
                m_type = SimSpaceShip.MoveCmd.CmdType.MoveToDirection,
                m_vectorParam = Vector3D.forward,
            });
            solarSystem.Tick(10000);

            Assert.Equal(100u, solarSystem.GetTickSeq());
            // The speed follows v(t) = V (1 - e^(-t/I)); each frame moves by the speed at its end,
            // so after 10 s the ship lies between the integral of v and one frame at full speed
            // beyond it.
            double t = 10.0;
            double covered = MaxSpeed * (t - Inertia * (1 - Math.Exp(-t / Inertia)));
            Assert.InRange(ship.Location.z, covered, covered + MaxSpeed * FrameSize / 1000.0);
            Assert.Equal(0.0, ship.Location.x, 6);
            Assert.Equal(0.0, ship.Location.y, 6);
            Assert.InRange(ship.GetVelocity().w, MaxSpeed * (1 - Math.Exp(-t / Inertia)) - 1e-6, MaxSpeed);
            Assert.Contains(SimSpaceShip.MoveCmd.CmdType.MoveToDirection, events.Completed);
        }

        [Fact]
        public void ShipSentSidewaysTurnsOntoTheNewDirection()
        {
            var events = new ShipEvents();
            SimSolarSystem solarSystem;
            var ship = MakeShip(out solarSystem, events);

            ship.SetMoveCmd(new SimSpaceShip.MoveCmd
            {
                m_type = SimSpaceShip.MoveCmd.CmdType.MoveToDirection,
                m_vectorParam = Vector3D.right,
            });
            solarSystem.Tick(60000);

            // After a minute the nose points along +x and the ship has gone far that way, while
            // the early part of the turn carried it only a little along +z; the bank the turn
            // adds lifts it a little off the plane.
            var nose = ship.Rotation * Vector3D.forward;
            Assert.True(Vector3D.Dot(nose, Vector3D.right) > 0.999, "nose " + nose);
            Assert.True(ship.Location.x > MaxSpeed * 40, "location " + ship.Location);
            Assert.True(ship.Location.x > 5 * Math.Abs(ship.Location.z), "location " + ship.Location);
            Assert.True(Math.Abs(ship.Location.y) < 0.01 * ship.Location.x, "location " + ship.Location);
        }
    }
}
