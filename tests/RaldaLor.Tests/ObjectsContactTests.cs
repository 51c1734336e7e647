using System.Collections.Generic;
using RaldaLor.Scripts.GeneralSystem.ActivatorBuild;
using RaldaLor.Scripts.GeneralSystem.ContactActionsBuild.DestructionBuild;
using RaldaLor.Scripts.GeneralSystem.DamageManager;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Object;
using RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.DirectionalMovement;
using UnityEngine;
using Xunit;

namespace RaldaLor.Tests
{
    public class ObjectsContactTests : ObjectsTest
    {
        public ObjectsContactTests()
        {
            DamageManager.Instance = null;
            ObjectManagerPlayer.Instance = null;
            ObjectManagerGeneric.Instance = null;
        }

        private static ObjectScriptableObject DebrisPool() =>
            PoolOf(Prefab("Debris", p => p.AddComponent<RecycleObject>()), 1);

        private static GameObject Bullet(float damage, string tag = "Bullet")
        {
            var bullet = new GameObject("Bullet") { tag = tag };
            bullet.AddComponent<DestructionDamage>().damageHit = damage;
            return bullet;
        }

        [Fact]
        public void DamageLowersHealthOncePerHitAndBreaksTheObjectAtZero()
        {
            var debris = DebrisPool();
            var manager = PoolManager<ObjectManagerGeneric>(debris);
            var rock = Make<DestructionState>(d =>
            {
                Set(d, "_destructionModeInitial", DestructionModeInitial.NoBreak);
                Set(d, "tagsPlayer", new string[0]);
                Set(d, "tagsCanInteract", new[] { "Bullet" });
                Set(d, "_objectManagerGeneric", manager);
                Set(d, "objectWhenBreak", debris);
                Set(d, "destructionCondition", DestructionCondition.ByDamage);
                Set(d, "health", 100f);
                Set(d, "destructionAfterCollision", DestructionAfterCollision.DisableObject);
                d.transform.position = new Vector3(3, 0, 0);
            });
            EngineLoop.Step(0.02f);

            var first = Bullet(40);
            rock.SendMessage("OnCollisionEnter", new Collision(first));
            rock.SendMessage("OnCollisionEnter", new Collision(first)); // the same shot counts once
            rock.SendMessage("OnTriggerEnter", Bullet(40, "Untagged").AddComponent<BoxCollider>());
            Assert.Equal(60f, rock._currentHealth);

            rock.SendMessage("OnTriggerEnter", Bullet(40).AddComponent<BoxCollider>());
            Assert.True(rock.gameObject.activeSelf);
            rock.SendMessage("OnCollisionEnter", new Collision(Bullet(40)));

            Assert.Equal(-20f, rock._currentHealth);
            Assert.False(rock.gameObject.activeSelf);
            Assert.Equal(0, debris.objectsAvailable); // the debris piece is out of its pool
        }

        [Fact]
        public void ObjectInBreakModeBreaksOnItsFirstFrameWithoutContact()
        {
            var debris = DebrisPool();
            PoolManager<ObjectManagerPlayer>(debris);
            var wreck = Make<DestructionState>(d =>
            {
                Set(d, "useInstance", true);
                Set(d, "objectWhenBreak", debris);
                Set(d, "destructionAfterCollision", DestructionAfterCollision.DisableObject);
                d.transform.position = new Vector3(0, 4, 0);
            });
            Assert.True(wreck.gameObject.activeSelf);

            EngineLoop.Step(0.02f);

            Assert.False(wreck.gameObject.activeSelf);
            Assert.Equal(0, debris.objectsAvailable);
        }

        [Fact]
        public void ActivatorSwitchesItsObjectWithTheListedTagOnly()
        {
            var door = Inactive("Door");
            var feel = FeelLite(door);
            var activator = Make<ActivatorEnableGeneric>(a =>
            {
                Set(a, "activatorEntities", new[] { "Player" });
                Set(a, "feelInteractionEnter", feel);
            });
            var player = Body("Player");

            activator.SendMessage("OnTriggerEnter", Body("Enemy"));
            Assert.False(door.activeSelf);
            activator.SendMessage("OnTriggerEnter", player);
            Assert.True(door.activeSelf);
            activator.SendMessage("OnTriggerExit", player);
            Assert.False(door.activeSelf);
        }

        [Theory]
        [InlineData("Player", 0, true)] // a listed tag
        [InlineData("Untagged", 8, true)] // a layer in the mask
        [InlineData("Untagged", 3, false)]
        public void TriggerActivatorStartsTheMoverForAListedTagOrLayer(string tag, int layer, bool starts)
        {
            var manager = JobManager();
            var mover = Mover(manager, TypeModeJob.Normal, Vector3.zero, new Vector3(0, 0, 10), m =>
            {
                Set(m, "autoEnable", false);
                var trigger = m.gameObject.AddComponent<ActivatorTrigger>();
                Set(trigger, "layerActive", (LayerMask)(1 << 8));
                Set(trigger, "activatorEntities", new[] { "Player" });
                var actions = m.gameObject.AddComponent<ActivatorActions>();
                Set(actions, "activatorTrigger", trigger);
                Set(actions, "methodName", "Activate");
            });
            EngineLoop.Run(0.1f);
            Assert.Empty(manager.objetsTransforms);

            mover.SendMessage("OnTriggerEnter", Body(tag, layer));
            EngineLoop.Run(0.1f);

            Assert.Equal(starts ? 1 : 0, manager.objetsTransforms.Count);
            Assert.Equal(starts, mover.transform.position.z > 0.5f);
        }

        [Fact]
        public void DamageComponentsHurtThePlayerUntilDeathAndNotAfter()
        {
            var gameOver = Inactive("GameOver");
            var dieFeel = FeelMinimal(gameOver);
            var player = Make<DamageManager>(d =>
            {
                d.maxHealth = 30;
                d.OnPlayerDieFeel = dieFeel;
            });
            var health = new List<int>();
            player.OnHealthPlayerChange += health.Add;
            DamageComponent Hit(int damage) => Make<DamageComponent>(c =>
            {
                Set(c, "damage", damage);
                Set(c, "autoDisable", true);
            });

            var spike = Hit(30); // a third of it lands
            Assert.Equal(20, player.currentHealth);
            Assert.False(spike.gameObject.activeSelf);

            Hit(60);
            Assert.True(player.alreadyDead);
            Assert.True(gameOver.activeSelf);

            spike.gameObject.SetActive(true);
            Assert.Equal(0, player.currentHealth);
            Assert.Equal(new[] { 20, 0 }, health);
        }
    }
}
