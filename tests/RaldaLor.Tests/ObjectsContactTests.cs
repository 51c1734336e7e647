/*
 * Exercises contact-driven components by sending them collision and trigger messages through
 * SendMessage and stepping the engine loop. It then checks health, active state, subscriber lists
 * and pool counts. Each test builds its own objects with helpers inherited from ObjectsTest. The
 * expected numbers follow the order in which messages are sent, so moving a send changes the
 * values asserted after it.
 */
using System.Collections.Generic;
using RaldaLor.Scripts.GameplaySystem.BossDesignBuild.BoosLogic.AttackSequenceUnderwater;
using RaldaLor.Scripts.GeneralSystem.ActivatorBuild;
using RaldaLor.Scripts.GeneralSystem.ContactActionsBuild.ContactGenericBuild;
using RaldaLor.Scripts.GeneralSystem.ContactActionsBuild.DestructionBuild;
using RaldaLor.Scripts.GeneralSystem.DamageManager;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild.Ships;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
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
            // xUnit creates a fresh instance of the class for every test, so this runs before each
            // one. Clearing the static Instance fields stops a manager made by an earlier test
            // from being the one these components reach.
            DamageManager.Instance = null;
            ObjectManagerPlayer.Instance = null;
            ObjectManagerGeneric.Instance = null;
        }

        /// <summary>
        /// The tests expect objectsAvailable to read 0 after a single break has taken a piece out,
        /// and 1 once it is back. That is why this debris pool is built with a count of 1.
        /// </summary>
        private static ObjectScriptableObject DebrisPool() =>
            PoolOf(Prefab("Debris", p => p.AddComponent<RecycleObject>()), 1);

        /// <summary>
        /// The damage rides on DestructionDamage.damageHit. The default tag Bullet is the one tag
        /// the rock lists in tagsCanInteract, so passing Untagged gives a shot that must be
        /// ignored.
        /// </summary>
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
            // NoBreak with the ByDamage condition makes the rock wait for hits instead of breaking
            // on its first frame, as the next test's wreck does. With health 100 and 40 per shot,
            // the third counted hit is the first to reach zero or below.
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
            // One step before any hit, so the health values asserted below count down from the
            // configured 100.
            EngineLoop.Step(0.02f);

            var first = Bullet(40);
            rock.SendMessage("OnCollisionEnter", new Collision(first));
            rock.SendMessage("OnCollisionEnter", new Collision(first)); // the same shot counts once
            // An Untagged shot does not count, so only one 40 has landed after these three
            // messages: 100 - 40 = 60.
            rock.SendMessage("OnTriggerEnter", Bullet(40, "Untagged").AddComponent<BoxCollider>());
            Assert.Equal(60f, rock._currentHealth);

            // The second counted hit leaves 20, still above zero, so the rock must stay active.
            rock.SendMessage("OnTriggerEnter", Bullet(40).AddComponent<BoxCollider>());
            Assert.True(rock.gameObject.activeSelf);
            // The third counted hit gives 20 - 40 = -20, which is not clamped at zero.
            // DisableObject turns the rock off, and the break takes the one debris piece.
            rock.SendMessage("OnCollisionEnter", new Collision(Bullet(40)));

            Assert.Equal(-20f, rock._currentHealth);
            Assert.False(rock.gameObject.activeSelf);
            Assert.Equal(0, debris.objectsAvailable); // the debris piece is out of its pool
        }

        [Fact]
        public void ObjectInBreakModeBreaksOnItsFirstFrameWithoutContact()
        {
            var debris = DebrisPool();
            // No manager is set on this wreck, and this player-side manager is the only one
            // holding the debris pool, so the piece is expected to come from it.
            PoolManager<ObjectManagerPlayer>(debris);
            // Unlike the first rock, no mode or condition is set here; with useInstance on, the
            // wreck is expected to break from stepping alone.
            var wreck = Make<DestructionState>(d =>
            {
                Set(d, "useInstance", true);
                Set(d, "objectWhenBreak", debris);
                Set(d, "destructionAfterCollision", DestructionAfterCollision.DisableObject);
                d.transform.position = new Vector3(0, 4, 0);
            });
            // The wreck is still active before any step, so the break happens in the loop and not
            // when the component is built.
            Assert.True(wreck.gameObject.activeSelf);

            EngineLoop.Step(0.02f);

            Assert.False(wreck.gameObject.activeSelf);
            Assert.Equal(0, debris.objectsAvailable);
        }

        [Fact]
        public void BreakingSetsUpTheDebrisPiecesAndDisablingTheExplosionStopsTheirAttraction()
        {
            // DestructionManager must exist with empty lists so the broken piece can be registered
            // in childDestructions, which is checked below.
            Make<DestructionManager>(m => EmptyLists(m));
            var debris = PoolOf(Prefab("Debris", p =>
            {
                p.AddComponent<RecycleObject>();
                // This single child with a Rigidbody is the one piece the wreck is expected to
                // list in objectChildren.
                NewChild(p, "piece").AddComponent<Rigidbody>();
            }), 1);
            PoolManager<ObjectManagerPlayer>(debris);
            var wreck = Make<DestructionState>(d =>
            {
                Set(d, "useInstance", true);
                Set(d, "objectWhenBreak", debris);
                Set(d, "tagsCanInteract", new[] { "Bullet" });
                // Layer 4 as a bit mask is 1 << 4 = 16; the piece is expected to copy that value
                // into floorLayerMask.
                Set(d, "layerToIgnore", (LayerMask)(1 << 4));
                Set(d, "destructionAfterCollision", DestructionAfterCollision.WithCollision);
            });
            EngineLoop.Run(0.2f);
            Assert.False(wreck.gameObject.activeSelf); // only its debris is left
            // Assert.Single also fails if the wreck collected more than one child.
            var piece = Assert.Single(wreck.objectChildren).GetComponent<ChildDestruction>();
            Assert.Equal(new[] { "Bullet" }, piece.tagsCanInteract);
            Assert.Equal(1 << 4, piece.floorLayerMask.value);
            Assert.Contains(piece, DestructionManager.Instance.childDestructions);

            // Second half: a standalone explosion whose shard has a collider and a mover, with the
            // mover switched off before anything runs.
            var rock = Inactive("Rock");
            var shard = NewChild(rock, "shard");
            shard.AddComponent<Rigidbody>();
            var collider = shard.AddComponent<BoxCollider>();
            var mover = Set(shard.AddComponent<MoveObjectJob>(), "autoEnable", false);
            mover.enabled = false;
            var explosion = rock.AddComponent<DestructionExplosion>();
            explosion.useAttractByPlayer = true;
            explosion.timeToAttract = 0.5f;
            explosion.moveObjectJobManageScript = JobManager();
            // The rock is activated with attraction configured, and the explosion is then disabled
            // at once. After a full second, well past timeToAttract of 0.5 s, the collider must
            // still be on and the mover never enabled.
            rock.SetActive(true);
            explosion.enabled = false;
            EngineLoop.Run(1f);
            Assert.True(collider.enabled);
            Assert.False(mover.enabled);
        }

        [Fact]
        public void ActivatorSwitchesItsObjectWithTheListedTagOnly()
        {
            // The door starts inactive, and the activator's feel should switch it only for a tag
            // listed in activatorEntities.
            var door = Inactive("Door");
            var feel = FeelLite(door);
            var activator = Make<ActivatorEnableGeneric>(a =>
            {
                Set(a, "activatorEntities", new[] { "Player" });
                Set(a, "feelInteractionEnter", feel);
            });
            var player = Body("Player");

            // Enemy is not listed, so the door stays off.
            activator.SendMessage("OnTriggerEnter", Body("Enemy"));
            Assert.False(door.activeSelf);
            activator.SendMessage("OnTriggerEnter", player);
            Assert.True(door.activeSelf);
            // An exit by the same listed body switches the door back off, so it follows presence
            // inside the trigger.
            activator.SendMessage("OnTriggerExit", player);
            Assert.False(door.activeSelf);
        }

        /// <summary>
        /// Layer 8 passes because layerActive is 1 &lt;&lt; 8 = 256. Untagged on layer 3 matches
        /// neither the tag list nor the mask.
        /// </summary>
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
                // methodName names Activate, the mover method that is expected to run when the
                // trigger accepts the body.
                Set(actions, "methodName", "Activate");
            });
            // With autoEnable off, the mover must not have joined the job manager before any
            // trigger.
            EngineLoop.Run(0.1f);
            Assert.Empty(manager.objetsTransforms);

            mover.SendMessage("OnTriggerEnter", Body(tag, layer));
            EngineLoop.Run(0.1f);

            // A started mover joins objetsTransforms. Heading toward z = 10 at the 10 units a
            // second seen in the movement tests, it covers about 1 unit in 0.1 s, past 0.5.
            Assert.Equal(starts ? 1 : 0, manager.objetsTransforms.Count);
            Assert.Equal(starts, mover.transform.position.z > 0.5f);
        }

        [Fact]
        public void DamageComponentsHurtThePlayerUntilDeathAndNotAfter()
        {
            var gameOver = Inactive("GameOver");
            var healGlow = Inactive("HealGlow");
            // maxHealth 30, and each feel switches on its own marker object so death and healing
            // can be observed.
            var player = Make<DamageManager>(d =>
            {
                d.maxHealth = 30;
                d.OnPlayerDieFeel = FeelMinimal(gameOver);
                d.OnPlayerHealingFeel = FeelMinimal(healGlow);
            });
            var health = new List<int>();
            // Every value published through OnHealthPlayerChange is recorded here and compared in
            // order at the end.
            player.OnHealthPlayerChange += health.Add;
            // Each DamageComponent is expected to hit the player as soon as it is built;
            // autoDisable makes it deactivate itself after the hit.
            DamageComponent Hit(int damage) => Make<DamageComponent>(c =>
            {
                Set(c, "damage", damage);
                Set(c, "autoDisable", true);
            });

            var spike = Hit(30); // a third of it lands
            // 30 / 3 = 10 lands, so 30 - 10 = 20.
            Assert.Equal(20, player.currentHealth);
            Assert.False(spike.gameObject.activeSelf);
            Hit(1); // under 3 still takes 1, as poison does
            // A negative amount heals, 19 + 4 = 23, and the healing feel turns HealGlow on.
            player.ReceiveDamage(-4); // a heal
            Assert.True(healGlow.activeSelf);

            // 69 / 3 = 23 matches the 23 left exactly, so health reaches 0 and the player dies.
            Hit(69);
            Assert.True(player.alreadyDead);
            Assert.True(gameOver.activeSelf);

            // Re-enabling the spike would hit again, but after death health stays 0 and no fifth
            // value is published.
            spike.gameObject.SetActive(true);
            Assert.Equal(0, player.currentHealth);
            Assert.Equal(new[] { 20, 19, 23, 0 }, health);
        }

        [Fact]
        public void ContactGenericStartsItsFeelOnAListedTagAndTheEndUndoesIt()
        {
            // EndGame and CompleteLevelGame are called below, so the ship gets a feel component
            // for each.
            var ship = Make<GameManagerShip>(s =>
            {
                s.endGameComponents = Make<InteractionFeelComponent>();
                s.completeLevelGameComponents = Make<InteractionFeelComponent>();
            });
            var sparks = Inactive("Sparks");
            var so = ScriptableObject.CreateInstance<ContactGenericSo>();
            so.tagsContact = new[] { "Player" };
            var contact = Make<ContactGeneric>(c =>
            {
                Set(c, "genericSo", so);
                c.intoContact = Make<InteractionFeelComponent>(f =>
                {
                    f.useFeelGenericObject = true;
                    f.feelGenericObject = sparks;
                });
            });

            contact.SendMessage("OnTriggerEnter", Body("Enemy"));
            Assert.False(sparks.activeSelf);
            contact.SendMessage("OnTriggerEnter", Body("Player"));
            Assert.True(sparks.activeSelf);
            // Ending the game is expected to undo the contact's started feel, turning Sparks off.
            ship.EndGame();
            Assert.False(sparks.activeSelf);
            ship.CompleteLevelGame(); // nothing left to undo
            Assert.False(sparks.activeSelf);
            // After the undo, a collision from a Player body starts the feel again, so the contact
            // keeps working once the game has ended.
            contact.SendMessage("OnCollisionEnter", new Collision(Body("Player").gameObject));
            Assert.True(sparks.activeSelf);
        }

        [Fact]
        public void ReEnabledListenersActOncePerEvent()
        {
            // First part: disabling and re-enabling ActivatorActions must leave one listener. One
            // trigger then toggles the door from off to on, where a second run would toggle it
            // back off.
            var door = Inactive("Door");
            var switcher = Inactive("Switcher");
            var trigger = Set(switcher.AddComponent<ActivatorTrigger>(), "activatorEntities", new[] { "Player" });
            SwitchOneObject(switcher.AddComponent<InteractionFeelComponent>(), door);
            var actions = Set(switcher.AddComponent<ActivatorActions>(), "activatorTrigger", trigger);
            Set(actions, "methodName", "FeelGeneric"); // toggles the door
            switcher.SetActive(true);
            actions.enabled = false;
            actions.enabled = true;
            trigger.SendMessage("OnTriggerEnter", Body("Player"));
            Assert.True(door.activeSelf);

            // Second part: the same check for BubbleManagerComponent after it is disabled and
            // re-enabled.
            var manager = JobManager();
            var prefab = Mover(manager, TypeModeJob.Normal, Vector3.zero, Vector3.zero, m => Set(m, "autoEnable", false)).gameObject;
            prefab.SetActive(false);
            prefab.AddComponent<RecycleObject>();
            var pool = PoolOf(prefab, 1);
            var factory = Factory("Bubbles", pool);
            var targets = new[] { new GameObject("A").transform, new GameObject("B").transform };
            targets[0].position = new Vector3(0, 0, 3);
            targets[1].position = new Vector3(0, 0, 5);
            var bubbles = Make<BubbleManagerComponent>(b =>
            {
                b.factoryObjectsManage = factory;
                b.typeAreaBossAttack = TypeAreaBossAttack.ToSpecifiedTarget;
                b.positionBubbleToGo = targets;
            });
            bubbles.enabled = false;
            bubbles.enabled = true;
            var bubble = factory.Create(pool.idInInventory, factory, Vector3.zero).ObjectPool;
            // A single creation after the re-enable is expected to send the bubble to the first
            // target, z = 3.
            Assert.Equal(targets[0].position, bubble.GetComponent<MoveObjectJob>().toTarget);
        }
    }
}
