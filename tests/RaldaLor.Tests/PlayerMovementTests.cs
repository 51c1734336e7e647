/*
 * Tests UnderwaterPhysicsMovement, the diver's swimming. MakeDiver builds a rigidbody body, a
 * camera at a given yaw, a RotationPlayer that tilts an orientation object and ActionWhenMove for
 * movement-state events, with a 0.5 s dash. The tests set axes and keys on the test Input, run the
 * engine loop, then read the velocity, constraints and gravity of the rigidbody and the tilt of
 * the orientation object. MakeDiver is internal, and the shooting tests reuse the same rig.
 */
using System.Collections.Generic;
using Temp;
using UnityEngine;
using Xunit;

namespace RaldaLor.Tests
{
    /// <summary>
    /// The diver's underwater movement: camera-relative swimming, rising and dash.
    /// </summary>
    public class PlayerMovementTests : GameTest
    {
        /// <summary>The player rig as the scene holds it: body with rigidbody, camera, tilt and move-state helpers.</summary>
        internal static UnderwaterPhysicsMovement MakeDiver(float cameraYaw = 0f)
        {
            var camera = new GameObject("camera").transform;
            camera.rotation = Quaternion.Euler(0f, cameraYaw, 0f);
            var orientation = new GameObject("orientation").transform;
            var rotation = Make<RotationPlayer>(r =>
            {
                r.orientationObject = orientation;
                r.cameraTransform = camera;
            });
            var actions = Make<ActionWhenMove>();
            return Make<UnderwaterPhysicsMovement>(u =>
            {
                u.gameObject.AddComponent<Rigidbody>();
                u.cameraTransform = camera;
                u.playerBody = new GameObject("body").transform;
                u.rotationPlayer = rotation;
                u.actionMovementPlayer = actions;
                u.dashDuration = 0.5f;
            });
        }

        [Fact]
        public void ForwardInputSwimsAlongTheCameraAndHoldsDepth()
        {
            // With the camera turned to yaw 90, Vertical 1 must push along +x with zero z, so
            // input is turned by the camera's yaw.
            var diver = MakeDiver(cameraYaw: 90f); // camera looks along +x
            var states = new List<string>();
            diver.actionMovementPlayer.OnForward += () => states.Add("forward");
            var body = diver.GetComponent<Rigidbody>();

            Input.SetAxis("Vertical", 1f);
            EngineLoop.Run(0.5f);

            Assert.True(body.linearVelocity.x > 1f);
            Assert.Equal(0f, body.linearVelocity.z, 3);
            // Rotation and Y position are frozen, so swimming forward keeps the diver's depth.
            Assert.Equal(RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY, body.constraints);
            // OnForward is raised once across half a second of held input, not once per frame.
            Assert.Equal(new[] { "forward" }, states);
            Assert.NotEqual(0f, diver.rotationPlayer.orientationObject.eulerAngles.x); // the body tilts into the swim

            // After backing up for half a second and idling for one second, the pitch must be back
            // within one degree of level. DeltaAngle is used because eulerAngles.x wraps, e.g.
            // -0.5 reads as 359.5.
            Input.SetAxis("Vertical", -1f); // backwards tilts the other way
            EngineLoop.Run(0.5f);
            Input.SetAxis("Vertical", 0f);
            EngineLoop.Run(1f);
            Assert.InRange(Mathf.DeltaAngle(0f, diver.rotationPlayer.orientationObject.eulerAngles.x), -1f, 1f); // level when idle
        }

        [Fact]
        public void BodyFinishesTurningToTheCameraAfterTheCameraStops()
        {
            var diver = MakeDiver();
            // One step first, so the camera's turn happens after startup.
            EngineLoop.Step(1f / 60f);

            // The camera jumps to yaw 90 and then stays still; within 2 s the body's yaw must
            // reach it to within a degree.
            diver.cameraTransform.rotation = Quaternion.Euler(0f, 90f, 0f);
            EngineLoop.Run(2f);

            Assert.InRange(Mathf.DeltaAngle(diver.playerBody.eulerAngles.y, 90f), -1f, 1f);
        }

        /// <summary>
        /// Held for 0.2 s, Space gives a vertical velocity of 100 (to three decimals) and raises
        /// OnUp once. With CanModifiedSpeed false, the velocity stays 0, though OnUp still fires
        /// once.
        /// </summary>
        [Theory]
        [InlineData(false, 100f)]
        [InlineData(true, 0f)] // speed locked (black hole): no vertical impulse
        public void SpaceGivesOneFixedUpwardImpulseEachFrame(bool speedLocked, float expectedUp)
        {
            var diver = MakeDiver();
            var ups = 0;
            diver.actionMovementPlayer.OnUp += () => ups++;
            diver.CanModifiedSpeed = !speedLocked;
            var body = diver.GetComponent<Rigidbody>();

            Input.SetKey(KeyCode.Space, true);
            EngineLoop.Run(0.2f);

            Assert.Equal(expectedUp, body.linearVelocity.y, 3);
            Assert.Equal(1, ups);
        }

        [Fact]
        public void DashTurnsGravityOffTiltsHarderThenStopsAndWaitsForCooldown()
        {
            var diver = MakeDiver();
            var body = diver.GetComponent<Rigidbody>();
            // 0.1 s of Horizontal input first, so the diver is moving when the dash starts.
            Input.SetAxis("Horizontal", 1f);
            EngineLoop.Run(0.1f);

            // One frame of C starts the dash: gravity goes off and the tilt rises to 60.
            Input.SetKey(KeyCode.C, true);
            EngineLoop.Step(1f / 60f);
            Input.SetKey(KeyCode.C, false);
            Assert.False(body.useGravity);
            Assert.Equal(60f, diver.rotationPlayer.tiltAngle);

            // Gravity is still off at 0.3 s; at 0.55 s, past dashDuration, it is back on and the
            // tilt returns to 25.
            EngineLoop.Run(0.3f);
            Assert.False(body.useGravity);
            EngineLoop.Run(0.25f); // dashDuration 0.5 s is over
            Assert.True(body.useGravity);
            Assert.Equal(25f, diver.rotationPlayer.tiltAngle);

            Input.SetKey(KeyCode.C, true); // 0.55 s after the first dash: still cooling down (0.9 s)
            EngineLoop.Step(1f / 60f);
            Assert.True(body.useGravity);
        }
    }
}
