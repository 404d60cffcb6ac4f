using System.Collections.Generic;
using EllaLio.ProjectX.Runtime.SolarSystem;
using EllaLio.ProjectX.Runtime.SolarSystem.Weapon;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace ProjectX.Tests.Combat
{
    /// <summary>
    /// A ship's weapon mounts, drone rally points, engine flares and an object that follows a
    /// target, through the game's own controllers.
    /// </summary>
    public class WeaponMountTests
    {
        [Fact]
        public void ATurretOnARolledShipYawsAboutTheShipsUpTowardsItsTarget()
        {
            // A ship rolled a quarter turn: its up is no longer the world's up.
            var ship = new GameObject("Ship");
            try
            {
                ship.transform.localRotation = Quaternion.AngleAxis(90f, Vector3.forward);
                var yawRoot = new GameObject("RotationRoot");
                yawRoot.transform.SetParent(ship.transform, false);
                var desc = ship.AddComponent<PrefabWeaponDesc>();
                desc.RotationRoot = yawRoot;
                var slot = new RealWeaponSlot();
                slot.Initial(ship, 1, desc);
                // The target lies to the ship's right, in the ship's own horizontal plane.
                slot.m_targetPosition = ship.transform.TransformPoint(new Vector3(100f, 0f, 0f));

                // 360 degrees a second: a quarter turn takes 0.25 s, at most 36 degrees a tick.
                slot.TraceTarget(0.1f);
                Assert.Equal(36f, Vector3.Angle(Vector3.forward, yawRoot.transform.localRotation * Vector3.forward), 1);
                for (int i = 0; i < 4; i++)
                {
                    slot.TraceTarget(0.1f);
                }
                var forward = yawRoot.transform.localRotation * Vector3.forward;
                Assert.True(Vector3.Angle(Vector3.right, forward) < 1f, "the mount faces " + forward);
            }
            finally
            {
                Object.DestroyImmediate(ship);
            }
        }

        [Fact]
        public void DronesTakeTheShipsRallyPointsInTurnFromTheFirst()
        {
            // No drone info on the ship: its default of 8 rally points. Inactive, so that no
            // frame of another test's start runs the bare controller.
            var go = new GameObject("Ship");
            go.SetActive(false);
            try
            {
                var ship = go.AddComponent<SpaceShipController>();
                var indices = new List<int>();
                for (int i = 0; i < 9; i++)
                {
                    indices.Add(ship.GetNextDroneRallyPointIndex());
                }
                Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7, 0 }, indices);
            }
            finally
            {
                Object.DestroyImmediate(go);
            }
        }

        [Fact]
        public void EngineFlaresHiddenWithTheEffectsShowAgainAfterATrailUpdate()
        {
            var go = new GameObject("Engine");
            go.SetActive(false);
            try
            {
                var desc = go.AddComponent<PrefabShipEngineEffectDesc>();
                var flare = new GameObject("Flare").AddComponent<MeshRenderer>();
                flare.transform.SetParent(go.transform, false);
                desc.FlareList.Add(flare);
                var engine = go.AddComponent<ShipEngineEffectController>();
                engine.BindFields();

                // A moving ship's trail update, its effects hidden, the next trail update and its
                // effects shown again.
                engine.UpdateShipTrail(0, false, false);
                engine.SetAllEngineEffectVisible(false);
                Assert.False(flare.enabled);
                engine.UpdateShipTrail(0, false, false);
                engine.SetAllEngineEffectVisible(true);
                Assert.True(flare.enabled);
            }
            finally
            {
                Object.DestroyImmediate(go);
            }
        }

        private class Follower : SpaceObjectMoveController
        {
            public void Follow(float deltaTime) => UpdateFollowTarget(deltaTime);
        }

        [Fact]
        public void AFollowersSpeedOutlastsAFrameWithNoTime()
        {
            var go = new GameObject("Follower");
            go.SetActive(false);
            var target = new GameObject("Target");
            try
            {
                var follower = go.AddComponent<Follower>();
                follower.SetFollowTarget(target.transform);
                // 10 in half a second: (0 + 20) / 2; a paused frame; 5 in half a second: (10 + 10) / 2.
                target.transform.position = new Vector3(0f, 0f, 10f);
                follower.Follow(0.5f);
                follower.Follow(0f);
                target.transform.position = new Vector3(0f, 0f, 15f);
                follower.Follow(0.5f);
                Assert.Equal(10f, follower.m_realVelocity, 3);
            }
            finally
            {
                Object.DestroyImmediate(go);
                Object.DestroyImmediate(target);
            }
        }
    }
}
