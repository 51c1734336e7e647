/*
 * Tests aiming and shooting. MakeRig wires a CameraPlayerManager with an aim camera and impulse
 * source, and an AnimationPlayer with an Animator. It adds five pooled bullets behind a factory
 * whose created objects are recorded in Shots, plus a diver from PlayerMovementTests. AutoAim
 * targets layer 8, and a ShootingManager spawns shots at a muzzle at (0, 1, 2). Tests place
 * box-collider enemies with Enemy, hold mouse buttons and run the loop. They then check the locked
 * target, move speed, camera priority, animator flag, shot count and camera impulses.
 */
using System.Collections.Generic;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.DirectionalMovement;
using Temp;
using Unity.Cinemachine;
using UnityEngine;
using Xunit;

namespace RaldaLor.Tests
{
    /// <summary>
    /// Aim and shoot: the right mouse locks onto the nearest target in view, holding the left mouse fires pooled shots
    /// at it.
    /// </summary>
    public class PlayerShootingTests : GameTest
    {
        private sealed class Rig
        {
            public ShootingManager Shooting;
            public AutoAim Aim;
            public CinemachineImpulseSource Impulse;
            public CinemachineCamera AimCamera;
            public Animator Animator;
            public UnderwaterPhysicsMovement Diver;
            /// <summary>
            /// Every object the factory reports as created, in order, so its count is the number of
            /// shots fired.
            /// </summary>
            public readonly List<GameObject> Shots = new List<GameObject>();
        }

        private static Rig MakeRig()
        {
            var rig = new Rig();
            var aimCamera = rig.AimCamera = Make<CinemachineCamera>();
            rig.Impulse = Make<CinemachineImpulseSource>();
            Make<CameraPlayerManager>(m =>
            {
                m.playerVirtualCamera = Make<CinemachineCamera>();
                m.fpsVirtualCamera = aimCamera;
                m.impulseSource = rig.Impulse;
            });
            var animation = Make<AnimationPlayer>(a =>
                Set(a, "animator", rig.Animator = a.gameObject.AddComponent<Animator>()));

            // The bullet template sits under an inactive parent, so its components do not run
            // while it is only a template; five pooled copies are made from it.
            var bullet = NewChild(Inactive("prefabs"), "bullet");
            bullet.AddComponent<RecycleObject>();
            var bullets = PoolOf(bullet, 5);
            var factory = Factory("factory", bullets);
            factory.OnActionObjectCreated += rig.Shots.Add;

            var diver = rig.Diver = PlayerMovementTests.MakeDiver();
            rig.Aim = Make<AutoAim>(a =>
            {
                a.playerCamera = diver.cameraTransform;
                a.pistol43 = new GameObject("pistol");
                a.rotationPlayer = diver.rotationPlayer;
                a.bodyPlayer = diver.playerBody;
                a.underwaterPhysicsMovement = diver;
                // Only layer 8 counts as a target: 1 << 8 is the mask 256.
                a.targetLayer = 1 << 8;
            });
            var muzzle = new GameObject("muzzle").transform;
            muzzle.position = new Vector3(0f, 1f, 2f);
            rig.Shooting = Make<ShootingManager>(s =>
            {
                s.animationPlayer = animation;
                s.autoAim = rig.Aim;
                s.factoryObjectsManage = factory;
                Set(s, "entityObjectCreate", bullets);
                s.positionToCreateShoot = muzzle;
                s.feelShooting = Make<InteractionFeelLite>(f => Set(f, "modeScript", ModeInteractionScript.Generic));
            });
            return rig;
        }

        [Fact]
        public void AimLocksOnTheNearestTargetAndHoldingFireShootsAtItEveryCooldownUntilReleased()
        {
            var rig = MakeRig();
            // The layer-8 enemy ahead must win. One rival is behind the camera, and a nearer one
            // at distance 5 is on layer 0.
            var enemy = Enemy(new Vector3(1f, 0f, 10f), 8);
            Enemy(new Vector3(0f, 0f, -6f), 8); // behind the camera
            Enemy(new Vector3(0f, 0f, 5f), 0); // not on the target layer
            var speed = rig.Diver._moveSpeed;

            // One step of holding the right mouse locks the target and halves the move speed. It
            // also raises the aim camera to 10 and sets the animator's aim bool, which is read
            // from the private _bools dictionary by the hash of "aim".
            Input.SetMouseButton(1, true);
            EngineLoop.Step(1f / 60f);
            Assert.Same(enemy.transform, rig.Aim.target);
            Assert.Equal(speed / 2, rig.Diver._moveSpeed);
            Assert.Equal(10, rig.AimCamera.Priority);
            Assert.True(((Dictionary<int, bool>)Get(rig.Animator, "_bools"))[Animator.StringToHash("aim")]);

            Input.SetMouseButton(0, true);
            EngineLoop.Run(0.8f); // shots at 0, 0.35 and 0.7 s
            // After release, another second adds no shots. Each of the three shots starts at the
            // muzzle and gives one camera impulse.
            Input.SetMouseButton(0, false);
            EngineLoop.Run(1f);

            Assert.Equal(3, rig.Shots.Count);
            Assert.All(rig.Shots, shot => Assert.Equal(new Vector3(0f, 1f, 2f), shot.transform.position));
            Assert.Equal(3, rig.Impulse.ImpulseCount);
        }

        [Fact]
        public void FireWithoutALockedTargetShootsNothing()
        {
            var rig = MakeRig();
            Enemy(new Vector3(0f, 0f, 5f), 0); // not on the target layer

            // Both buttons held for a second with only a layer-0 object in view: nothing locks, so
            // no shot and no impulse.
            Input.SetMouseButton(1, true);
            Input.SetMouseButton(0, true);
            EngineLoop.Run(1f);

            Assert.Empty(rig.Shots);
            Assert.Equal(0, rig.Impulse.ImpulseCount);
        }

        [Fact]
        public void DisabledShooterLeavesShotsAlone()
        {
            var rig = MakeRig();
            // A target is set by hand, so only the disabled state can explain why nothing is
            // aimed.
            rig.Aim.target = Enemy(new Vector3(1f, 0f, 10f), 8).transform;
            rig.Shooting.enabled = false;

            var shot = Inactive("other shot");
            var mover = Set(shot.AddComponent<MoveObjectJob>(), "autoEnable", false);
            // An object raised through the factory's event keeps its mover's toTarget at zero, so
            // a disabled manager does not aim other shots.
            rig.Shooting.factoryObjectsManage.OnActionObjectCreated(shot);

            Assert.Equal(Vector3.zero, mover.toTarget);
        }

        /// <summary>
        /// A box-collider object at the given position and layer, for AutoAim to find or ignore.
        /// </summary>
        private static GameObject Enemy(Vector3 position, int layer)
        {
            var enemy = new GameObject("enemy") { layer = layer };
            enemy.AddComponent<BoxCollider>();
            enemy.transform.position = position;
            return enemy;
        }
    }
}
