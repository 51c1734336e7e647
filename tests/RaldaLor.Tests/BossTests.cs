/*
 * Tests the boss fight on the simulated loop: BossControllerManager takes hits that BossHealth
 * scales by a durability per phase, swaps in the BossAttackSequence of each new phase and stops
 * the pending steps of the old one, and the fight resets on LevelStart. Other tests cover sequence
 * timing alone, InstantiateOnGround's choice of ground below it, bubbles that pull, poison or
 * grow, and the counting player health text. Helpers build attack objects wrapped in timed steps,
 * sequences whose private fields are set by reflection, and the whole fight scene, run 1.1 s
 * before use.
 */
using System.Collections.Generic;
using RaldaLor.Scripts.GameplaySystem.BossDesignBuild;
using RaldaLor.Scripts.GameplaySystem.BossDesignBuild.BoosLogic;
using RaldaLor.Scripts.GameplaySystem.BossDesignBuild.BoosLogic.AttackSequenceUnderwater;
using RaldaLor.Scripts.GameplaySystem.BossDesignBuild.BoosLogic.MiniBoss;
using RaldaLor.Scripts.GameplaySystem.BossDesignBuild.Player;
using RaldaLor.Scripts.GameplaySystem.PlayerBuild.Interface;
using RaldaLor.Scripts.GeneralSystem.DamageManager;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric.Targets;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace RaldaLor.Tests
{
    /// <summary>
    /// Boss fight: health and phases, the attack sequences each phase runs, victory, spawns on the ground.
    /// </summary>
    public class BossTests : GameTest
    {
        /// <summary>A step whose attack object comes on timeExecute seconds after the sequence starts.</summary>
        private static SequenceComponent MakeStep(float timeExecute, out GameObject attack, bool skip = false,
            GameObject warning = null)
        {
            // Each step gets its own attack object, handed back through out so a test can check
            // later whether the step switched it on.
            attack = Inactive("attack");
            return SwitchStep(timeExecute, attack, warning, skip);
        }

        private static BossAttackSequence MakeSequence(bool autoEnable, params SequenceComponent[] steps)
        {
            return Make<BossAttackSequence>(s =>
            {
                // autoEnable and component are private fields set by reflection; only the phase 1
                // sequence below is built with autoEnable, and the phase 2 and 3 sequences are
                // expected to run once the controller swaps them in.
                Set(s, "autoEnable", autoEnable);
                Set(s, "component", steps);
            });
        }

        /// <summary>
        /// Handles to the parts of the fight scene that the tests read after building it.
        /// </summary>
        private sealed class Fight
        {
            public BossControllerManager Controller;
            public BossHealth Health;
            public Image LifeBar;
            public GameObject VictoryScreen;
            public GameObject Phase1Attack;
            public GameObject Phase2Attack;
            public GameObject Phase2LateAttack;
        }

        /// <summary>The boss scene: game manager, interfaces, player health, the boss and its phase sequences.</summary>
        private static Fight MakeFight()
        {
            var fight = new Fight();
            Make<GameGeneralManager>();
            fight.LifeBar = Make<Image>();
            Make<BossInterfaceManager>(ui => Set(ui, "bossLifeIndicator", new[] { fight.LifeBar }));
            Make<PlayerInterfaceManager>(ui =>
            {
                // The player interface gets empty image and text arrays; in these fights only the
                // boss life bar is asserted on.
                ui.imageHealth = new Image[0];
                Set(ui, "bossLifeText", new TMPro.TextMeshProUGUI[0]);
            });
            Make<DamageManager>();
            fight.VictoryScreen = Inactive("bossVictory");
            Make<InterfaceManager>(ui =>
            {
                ui.bossVictoryScreen = fight.VictoryScreen;
                ui.bossScreen = Inactive("bossScreen");
            });

            fight.Health = Make<BossHealth>(h => h.maxHealth = 20000f);
            // Phase 1 attacks at 3 s, phase 2 at 0.5 s and 5 s, and phase 3 has no steps; the 3 s
            // and 5 s steps are the ones the phase test expects to be stopped.
            var phase1 = MakeSequence(true, MakeStep(3f, out fight.Phase1Attack));
            var phase2 = MakeSequence(false, MakeStep(0.5f, out fight.Phase2Attack),
                MakeStep(5f, out fight.Phase2LateAttack));
            var phase3 = MakeSequence(false);
            fight.Controller = Make<BossControllerManager>(c =>
            {
                Set(c, "bossHealth", fight.Health);
                Set(c, "phase1Sequence", phase1);
                Set(c, "phase2Sequence", phase2);
                Set(c, "phase3Sequence", phase3);
            });
            EngineLoop.Run(1.1f); // the controller wires itself up one second after Start
            return fight;
        }

        [Fact]
        public void DamageScalesByDurabilityMovesTheLifeBarAndSwapsThePhaseSequence()
        {
            var fight = MakeFight();
            var notified = 0;
            fight.Controller.OnChangeBossPhaseNotify += () => notified++;

            fight.Controller.TakeDamage(10000f); // durability 0.5: 20000 - 5000 = 15000
            // The bar is checked only after this 0.6 s run; 15000 / 20000 gives 0.75.
            EngineLoop.Run(0.6f);
            Assert.Equal(0.75f, fight.LifeBar.fillAmount, 3); // of the 20000 maximum
            Assert.Equal(BossState.Phase1, fight.Health.currentBossState);

            fight.Controller.TakeDamage(20000f); // 15000 - 10000 = 5000, the phase 2 threshold
            // 5000 is exactly the threshold and already counts as phase 2; the phase event has
            // fired once.
            Assert.Equal(BossState.Phase2, fight.Health.currentBossState);
            Assert.Equal(1, notified);

            // Phase 2 started at the second hit, so after 2.5 s its 0.5 s step is on; phase 1 has
            // by now run 1.1 + 0.6 + 2.5 = 4.2 s, past its 3 s step, whose attack stays off.
            EngineLoop.Run(2.5f);
            Assert.True(fight.Phase2Attack.activeSelf);
            Assert.False(fight.Phase1Attack.activeSelf); // the phase 1 step pending at 3 s was stopped

            fight.Controller.TakeDamage(1000f);
            Assert.Equal(4300f, fight.Health.currentHealth); // phase 2 durability 0.7
            // Creating the component is enough to apply its amount: a positive amount heals in
            // full, a negative one is scaled by durability like a hit.
            Make<BossModifiedHealthComponent>(m => Set(m, "amountToModify", 200)); // a heal
            Assert.Equal(4500f, fight.Health.currentHealth);
            Make<BossModifiedHealthComponent>(m => Set(m, "amountToModify", -500)); // a hit: 500 * 0.7
            Assert.Equal(4150f, fight.Health.currentHealth);

            fight.Controller.TakeDamage(4000f); // 4150 - 2800 = 1350, below the phase 3 threshold
            // Phase 3 is asserted only after this further hit of 100.
            fight.Controller.TakeDamage(100f);
            Assert.Equal(BossState.Phase3, fight.Health.currentBossState);
            Assert.Equal(2, notified);
            // Phase 2 began 2.5 s before this run, so 3 s more puts it at 5.5 s, past its 5 s
            // step, which stays off because phase 3 replaced the sequence.
            EngineLoop.Run(3f);
            Assert.False(fight.Phase2LateAttack.activeSelf); // the phase 2 step pending at 5 s was stopped

            // LevelStart puts the boss back at the full 20000 in phase 1.
            GameGeneralManager.Instance.ChangeGameplayState(GameplayState.LevelStart); // the fight restarts
            Assert.Equal(BossState.Phase1, fight.Health.currentBossState);
            Assert.Equal(20000f, fight.Health.currentHealth);
        }

        [Fact]
        public void KillingTheBossShowsTheVictoryScreenAndRemovesIt()
        {
            var fight = MakeFight();

            // 40000 at durability 0.5 removes the full 20000.
            fight.Controller.TakeDamage(40000f);
            EngineLoop.Step(1f / 60f);

            Assert.True(fight.VictoryScreen.activeSelf);
            // Compared with == rather than Assert.Null: a destroyed Unity Object equals null
            // through its overloaded operator while the C# reference still exists.
            Assert.True(fight.Health == null);
        }

        [Fact]
        public void AttackSequenceRunsEachStepAfterItsOwnDelayAndSkipsMarkedSteps()
        {
            var warning = new GameObject("warning");
            var first = MakeStep(1f, out var firstAttack, warning: warning);
            var skipped = MakeStep(0.5f, out var skippedAttack, skip: true);
            var second = MakeStep(2f, out var secondAttack);
            // Delays count from the sequence start, not from the previous step: the 2 s step is
            // due at 2 s and is on at 2.05 s, while added after the 1 s step it would not be due
            // before 3 s.
            MakeSequence(true, first, skipped, second);

            EngineLoop.Run(1.05f);
            Assert.True(firstAttack.activeSelf);
            // The warning object starts active, as a new GameObject does, and is expected off once
            // the first step's attack is on.
            Assert.False(warning.activeSelf);
            Assert.False(secondAttack.activeSelf);

            EngineLoop.Run(1f);
            Assert.True(secondAttack.activeSelf);
            // The skipped step's 0.5 s passed long ago and its attack is still off.
            Assert.False(skippedAttack.activeSelf);
        }

        [Fact]
        public void InstantiateOnGroundSpawnsAboveTheNearestEnabledBoxStraightBelow()
        {
            // A pool of one rock that the factory hands out; OnActionObjectCreated collects each
            // object it spawns.
            var rocks = PoolOf(NewChild(Inactive("prefabs"), "rock"), 1);
            var factory = Factory("factory", rocks);
            var spawned = new List<GameObject>();
            factory.OnActionObjectCreated += spawned.Add;
            var spawner = Make<InstantiateOnGround>(s =>
            {
                Set(s, "factory", factory);
                Set(s, "entityObjectCreate", rocks);
            });
            // The spawner stands at x 0.8, y 10, so only boxes below y 10 whose top face covers x
            // 0.8 can count as ground.
            spawner.transform.position = new Vector3(0.8f, 10f, 0f);
            Box(new Vector3(0f, 0f, 0f), new Vector3(20f, 2f, 20f)); // the sea floor, top at y 1
            Box(new Vector3(0f, 5f, 0f), new Vector3(2f, 1f, 2f)); // a ledge, top at y 5.5, reaching x 1
            // Disabled, so it is passed over although it is the highest box below the spawner.
            Box(new Vector3(0f, 8f, 0f), new Vector3(2f, 1f, 2f)).enabled = false;
            Box(new Vector3(0f, 7f, 0f), Vector3.one); // reaching x 0.5 only
            Box(new Vector3(0f, 12f, 0f), new Vector3(2f, 1f, 2f)); // above

            spawner.InstanceOnGround();

            // The ledge is the nearest ground below: its top at 5.5 plus 0.1 gives y 5.6, while x
            // and z come from the spawner.
            Assert.Equal(new Vector3(0.8f, 5.6f, 0f), spawned[0].transform.position);
        }

        /// <summary>
        /// The scale sets the box size here, so a box's top face lies at position.y + scale.y / 2,
        /// e.g. 0 + 2 / 2 = 1 for the floor.
        /// </summary>
        private static BoxCollider Box(Vector3 position, Vector3 scale)
        {
            var box = new GameObject("box").AddComponent<BoxCollider>();
            box.transform.position = position;
            box.transform.localScale = scale;
            return box;
        }

        [Fact]
        public void BlackHoleBubblePullsThePlayerAndSlowsHimUntilHeLeaves()
        {
            var diver = PlayerMovementTests.MakeDiver();
            Make<NotificationBubbleManager>(n => n.player = diver);
            diver.gameObject.tag = "Player";
            var collider = diver.gameObject.AddComponent<Collider>();
            diver.transform.position = new Vector3(0f, 0f, -2f);
            var bubble = Make<BubbleComponent>(b =>
            {
                Set(b, "entitiesTag", new[] { "Player" });
                Set(b, "typeBubble", TypeBubble.BlackHole);
            });
            var body = diver.GetComponent<Rigidbody>();

            // The trigger handlers are called by name through SendMessage, with no physics step
            // between them.
            bubble.SendMessage("OnTriggerEnter", collider);
            bubble.SendMessage("OnTriggerStay", collider);

            Assert.True(body.linearVelocity.z > 0f); // towards the bubble at the origin
            // While inside, the diver's move speed is held at 2 and locked against other changes.
            Assert.Equal(2f, diver._moveSpeed);
            Assert.False(diver.CanModifiedSpeed);

            var other = new GameObject("other") { tag = "Player" }; // a second body comes in and leaves
            other.AddComponent<Rigidbody>();
            var otherCollider = other.AddComponent<BoxCollider>();
            bubble.SendMessage("OnTriggerEnter", otherCollider);
            // The velocity is sampled before each further stay, so each check shows the diver
            // being pulled again, both while the second body is inside and after it has left.
            var pulled = body.linearVelocity.z;
            bubble.SendMessage("OnTriggerStay", collider);
            Assert.True(body.linearVelocity.z > pulled); // the diver's own body
            bubble.SendMessage("OnTriggerExit", otherCollider);
            pulled = body.linearVelocity.z;
            bubble.SendMessage("OnTriggerStay", collider);
            Assert.True(body.linearVelocity.z > pulled);

            bubble.SendMessage("OnTriggerExit", collider);

            // Leaving stops the diver dead and gives back both the original speed and the right to
            // change it.
            Assert.Equal(Vector3.zero, body.linearVelocity);
            Assert.Equal(diver.originalMoveSpeed, diver._moveSpeed);
            Assert.True(diver.CanModifiedSpeed);
        }

        [Fact]
        public void RecycledBubblesComeBackWithoutTheirPoisonOrLavaSize()
        {
            // The diver here is a plain tagged object with a box collider, and
            // ObjectTargetPlayerManager points the bubble followers at its transform.
            var diver = new GameObject("diver") { tag = "Player" };
            diver.transform.position = new Vector3(0f, 0f, 50f);
            var inside = diver.AddComponent<BoxCollider>();
            Make<ObjectTargetPlayerManager>(m => m.playerTransform = diver.transform);
            var health = Make<DamageManager>();
            // Each bubble is built with the tag it reacts to and its type.
            BubbleFollower Bubble(TypeBubble type) => Make<BubbleFollower>(b =>
            {
                Set(b, "playerTag", new[] { "Player" });
                b.typeBubble = type;
            });

            var poison = Bubble(TypeBubble.Poison);
            poison.SendMessage("OnTriggerEnter", inside);
            EngineLoop.Run(0.5f); // 1 damage at 0, 0.2 and 0.4 s
            poison.gameObject.SetActive(false); // recycled with the diver inside
            EngineLoop.Run(1f);
            // 97 is three ticks from 100; the 1 s run after the bubble was switched off adds none,
            // so switching it off ends the damage although no exit was sent.
            Assert.Equal(97, health.currentHealth);
            poison.gameObject.SetActive(true);
            poison.SendMessage("OnTriggerEnter", inside);
            EngineLoop.Run(0.1f);
            // Entering again after it is re-enabled deals a tick at once: one more point within
            // 0.1 s.
            Assert.Equal(96, health.currentHealth);

            var lava = Bubble(TypeBubble.Lava);
            lava.transform.position = diver.transform.position; // it has reached the diver
            EngineLoop.Run(3.5f);
            // Placed on the diver, the lava bubble has grown to its targetScale within 3.5 s.
            Assert.Equal(lava.targetScale, lava.transform.localScale);
            lava.gameObject.SetActive(false);
            lava.gameObject.SetActive(true);
            // Switching it off and on again sets its scale back to one.
            Assert.Equal(Vector3.one, lava.transform.localScale);
        }

        [Fact]
        public void PlayerHealthTextCountsFromTheShownHealthToTheNewOneWithTheBar()
        {
            var text = Make<TMPro.TextMeshProUGUI>();
            var bar = Make<Image>();
            bar.fillAmount = 1f;
            Make<PlayerInterfaceManager>(ui =>
            {
                ui.imageHealth = new[] { bar };
                Set(ui, "bossLifeText", new[] { text });
            });
            var player = Make<DamageManager>();
            player.Init();

            player.ReceiveDamage(30); // a third lands: 100 to 90
            EngineLoop.Run(0.25f);
            // After 0.25 s the number before the slash is partway between 100 and 90.
            Assert.InRange(int.Parse(text.text.Split('/')[0]), 91, 99);
            EngineLoop.Run(0.3f);
            // By 0.55 s the text has reached 90/100 and the bar 0.9 of full.
            Assert.Equal("90/100", text.text);
            Assert.Equal(0.9f, bar.fillAmount, 3);
        }
    }
}
