using System.Collections.Generic;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using Temp;
using Unity.Cinemachine;
using UnityEngine;
using Xunit;

namespace RaldaLor.Tests
{
    /// <summary>
    /// Shooting: holding the left mouse fires pooled shots at the auto-aim target.
    /// </summary>
    public class PlayerShootingTests : GameTest
    {
        private sealed class Rig
        {
            public ShootingManager Shooting;
            public AutoAim Aim;
            public CinemachineImpulseSource Impulse;
            public readonly List<GameObject> Shots = new List<GameObject>();
        }

        private static Rig MakeRig()
        {
            var rig = new Rig();
            var aimCamera = Make<CinemachineCamera>();
            rig.Impulse = Make<CinemachineImpulseSource>();
            Make<CameraPlayerManager>(m =>
            {
                m.playerVirtualCamera = Make<CinemachineCamera>();
                m.fpsVirtualCamera = aimCamera;
                m.impulseSource = rig.Impulse;
            });
            var animation = Make<AnimationPlayer>(a => Set(a, "animator", a.gameObject.AddComponent<Animator>()));

            var bullet = NewChild(Inactive("prefabs"), "bullet");
            bullet.AddComponent<RecycleObject>();
            var bullets = PoolOf(bullet, 5);
            var factory = Factory("factory", bullets);
            factory.OnActionObjectCreated += rig.Shots.Add;

            var diver = PlayerMovementTests.MakeDiver();
            rig.Aim = Make<AutoAim>(a =>
            {
                a.playerCamera = diver.cameraTransform;
                a.pistol43 = new GameObject("pistol");
                a.rotationPlayer = diver.rotationPlayer;
                a.bodyPlayer = diver.playerBody;
                a.underwaterPhysicsMovement = diver;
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
        public void HoldingFireShootsAtTheTargetEveryCooldownUntilReleased()
        {
            var rig = MakeRig();
            rig.Aim.target = new GameObject("enemy").transform;

            Input.SetMouseButton(0, true);
            EngineLoop.Run(0.8f); // shots at 0, 0.35 and 0.7 s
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

            Input.SetMouseButton(0, true);
            EngineLoop.Run(1f);

            Assert.Empty(rig.Shots);
            Assert.Equal(0, rig.Impulse.ImpulseCount);
        }
    }
}
