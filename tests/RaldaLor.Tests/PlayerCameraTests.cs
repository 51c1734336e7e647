/*
 * Tests camera switching and camera zones. CameraPlayerManager gets a third-person and an aim
 * Cinemachine camera; the first test checks their priority swap between 10 and 0, the aim LookAt,
 * and the yaw carried back to third person. CameraFocus components move the controller's focus
 * camera to a point and look target, and turn it off one second after they are disabled. MakeRig,
 * MakeTrigger and MakeZone build a player body, an orbiting virtual camera and a trigger zone.
 * While the player is inside, that camera looks at a fixed point from a fixed offset, and both are
 * restored on exit.
 */
using RaldaLor.Scripts.GeneralSystem.CameraBuild;
using RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild;
using Temp;
using Unity.Cinemachine;
using UnityEngine;
using Xunit;

#pragma warning disable CS0618 // CameraActionsController is marked obsolete by the game itself

namespace RaldaLor.Tests
{
    /// <summary>
    /// Cameras: the player's third-person/aim switch by priority and the camera zones.
    /// </summary>
    public class PlayerCameraTests : GameTest
    {
        [Fact]
        public void AimAndThirdPersonSwapCameraPriorities()
        {
            var third = Make<CinemachineCamera>();
            var aim = Make<CinemachineCamera>();
            // Yaw 40 on the aim camera lets the test check that the yaw is copied to the
            // third-person camera when switching back.
            aim.transform.rotation = Quaternion.Euler(10f, 40f, 0f);
            var manager = Make<CameraPlayerManager>(m =>
            {
                m.playerVirtualCamera = third;
                m.fpsVirtualCamera = aim;
            });
            var target = new GameObject("target").transform;

            // Starting in third person gives a known state before aiming.
            manager.SetCamera3RdPerson();
            manager.SetCameraFps(target);
            Assert.Equal(10, aim.Priority);
            Assert.Equal(0, third.Priority);
            Assert.Same(target, aim.LookAt);

            // Back in third person the priorities swap again, and the third-person camera takes
            // yaw 40 to two decimals; pitch 10 is not checked.
            manager.SetCamera3RdPerson();
            Assert.Equal(0, aim.Priority);
            Assert.Equal(10, third.Priority);
            Assert.Equal(40f, third.transform.eulerAngles.y, 2);
        }

        [Fact]
        public void FocusMovesTheFocusCameraAndOnlyAReactivableTimedFocusWorksAgain()
        {
            var focusCamera = Make<CinemachineVirtualCamera>();
            Make<CameraActionsController>(c => c.cameraFocusInGame = focusCamera);
            var point = new GameObject("point").transform;
            point.position = new Vector3(3f, 4f, 5f);
            var look = new GameObject("look").transform;
            // Each call makes a new CameraFocus with a one-second custom disable time; canReactive
            // decides whether re-enabling it turns the focus camera on again.
            CameraFocus Focus(bool canReactive) => Make<CameraFocus>(f =>
            {
                f.positionCameraInGame = point;
                f.lookCameraInGame = look;
                f.canReactive = canReactive;
                Set(f, "useCustomTimeToDisable", true);
                Set(f, "timeToDisable", 1f);
            });
            // Creating the focus already moves the focus camera to point and sets its LookAt.
            var focus = Focus(true);
            Assert.Equal(point.position, focusCamera.transform.position);
            Assert.Same(look, focusCamera.LookAt);

            // The reactivable focus is cycled twice, then a new non-reactivable one once. Each
            // time, waiting 1.1 s past the 1 s timer turns the focus camera off, and re-enabling
            // turns it on only when canReactive is true.
            foreach (var again in new[] { focus, focus, Focus(false) })
            {
                again.gameObject.SetActive(false);
                EngineLoop.Run(1.1f);
                Assert.False(focusCamera.enabled);
                again.gameObject.SetActive(true);
                Assert.Equal(again.canReactive, focusCamera.enabled); // without canReactive a focus works once
            }
        }

        /// <summary>
        /// The parts a zone test reads: the player camera, its orbital transposer, the body it
        /// normally looks at, the zone's look point and the player's collider.
        /// </summary>
        private sealed class Rig
        {
            public CinemachineVirtualCamera Camera;
            public CinemachineOrbitalTransposer Orbit;
            public Transform Body;
            public Transform LookPoint;
            public Collider Player;
        }

        /// <summary>
        /// The camera starts looking at the body from local (0, 2, -6), with the same orbital
        /// follow offset; these are the values a zone must restore. The player's object is tagged
        /// Player so the trigger's validation list accepts it.
        /// </summary>
        private static Rig MakeRig()
        {
            var rig = new Rig { Body = new GameObject("body").transform, LookPoint = new GameObject("look").transform };
            Make<GeneralManagerPlayer>(g => g.playerBody = rig.Body);
            rig.Camera = Make<CinemachineVirtualCamera>(c =>
            {
                c.m_LookAt = rig.Body;
                c.transform.localPosition = new Vector3(0f, 2f, -6f);
            });
            rig.Orbit = rig.Camera.gameObject.AddComponent<CinemachineOrbitalTransposer>();
            rig.Orbit.m_FollowOffset = new Vector3(0f, 2f, -6f);
            Make<CameraActionsController>(c => c.playerVirtualCamera = rig.Camera);
            var player = new GameObject("player") { tag = "Player" };
            rig.Player = player.AddComponent<Collider>();
            return rig;
        }

        /// <summary>
        /// Builds a trigger that validates only objects tagged Player, set to the given mode and
        /// option.
        /// </summary>
        private static CameraActionsTrigger MakeTrigger(CameraModeTrigger mode, CameraTriggerOptions option)
        {
            return Make<CameraActionsTrigger>(t =>
            {
                Set(t, "entitiesToValidate", new[] { "Player" });
                t.cameraModeTrigger = mode;
                t.cameraTriggerOptions = option;
            });
        }

        /// <summary>
        /// Builds the zone's CameraActions: its triggers, the point to look at, and the local
        /// camera position (5, 1, 0) used while inside.
        /// </summary>
        private static void MakeZone(Rig rig, params CameraActionsTrigger[] triggers)
        {
            Make<CameraActions>(a =>
            {
                a.cameraActionsTriggers = triggers;
                a.positionToLook = rig.LookPoint;
                a.directionCameraToPlayer = new Vector3(5f, 1f, 0f);
            });
        }

        [Fact]
        public void ContinueZoneLooksAtItsPointWhileThePlayerIsInsideAndRestoresOnExit()
        {
            var rig = MakeRig();
            var zone = MakeTrigger(CameraModeTrigger.Continue, CameraTriggerOptions.Enter);
            MakeZone(rig, zone);

            // Entering disables the orbit so it stops placing the camera; the camera then takes
            // the zone's look point and offset.
            zone.SendMessage("OnTriggerEnter", rig.Player);
            Assert.False(rig.Orbit.enabled);
            Assert.Same(rig.LookPoint, rig.Camera.m_LookAt);
            Assert.Equal(new Vector3(5f, 1f, 0f), rig.Camera.transform.localPosition);

            zone.SendMessage("OnTriggerEnter", rig.Player); // a second collider of the player: ignored
            // A single exit restores everything, even after two enters: the orbit is re-enabled,
            // and the body and (0, 2, -6) come back.
            zone.SendMessage("OnTriggerExit", rig.Player);
            Assert.True(rig.Orbit.enabled);
            Assert.Same(rig.Body, rig.Camera.m_LookAt);
            Assert.Equal(new Vector3(0f, 2f, -6f), rig.Camera.transform.localPosition);
        }
    }
}
