/*
 * Checks the movement and rotation systems by building movers, path followers, curve objects and
 * rotators, then advancing the engine loop by single steps or runs of time. The asserts cover
 * positions, headings and the lists the managers keep. Job movers register their transforms with a
 * shared job manager. Those in ExitFromScene mode are expected to leave its lists on arrival.
 * Curve objects are drawn from a pool and must go back to it, and timed movers follow their
 * frame-rate option. The expected numbers come from the speeds and times each test sets, with
 * tolerances for step size.
 */
using System.Collections;
using System.Collections.Generic;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric.Targets;
using RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Object;
using RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.CurveMovement;
using RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.DirectionalMovement;
using RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.DirectionalMovement.Test;
using RaldaLor.Scripts.GeneralSystem.ObjectsRotateBuild;
using RaldaLor.Scripts.GeneralSystem.SystemsObjects.Configuration;
using RaldaLor.Scripts.GeneralSystem.SystemsObjects.MoveSys.MoveAsync;
using RaldaLor.Scripts.GeneralSystem.SystemsObjects.MoveSys.MoveSingle;
using RaldaLor.Scripts.GeneralSystem.SystemsObjects.MoveWithTime;
using RaldaLor.Scripts.GeneralSystem.SystemsObjects.ObjectsRotateBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;
using Xunit;
using ModeRotateJob = RaldaLor.Scripts.GeneralSystem.ObjectsRotateBuild.ModeRotate;
using ModeRotateGroup = RaldaLor.Scripts.GeneralSystem.SystemsObjects.ObjectsRotateBuild.ModeRotate;

namespace RaldaLor.Tests
{
    public class ObjectsMovementTests : ObjectsTest
    {
        /// <summary>
        /// The end point most tests use, 2 units along z; at 10 units a second it is reached in
        /// about 0.2 s.
        /// </summary>
        private static readonly Vector3 Target = new Vector3(0, 0, 2);

        [Fact]
        public void ScheduledJobMovesTheTransformToItsTarget()
        {
            var manager = JobManager();
            var mover = Mover(manager, TypeModeJob.Normal, Vector3.zero, new Vector3(0, 0, 10));

            EngineLoop.Step(0.1f); // speed 10 for 0.1 s
            // 10 × 0.1 = 1 unit along z, exactly, for one step.
            Assert.Equal(new Vector3(0, 0, 1), mover.transform.position);

            // Two seconds covers the 10 units, and the mover stops exactly on the target rather
            // than overshooting.
            EngineLoop.Run(2f);
            Assert.Equal(new Vector3(0, 0, 10), mover.transform.position);
            // In Normal mode the transform stays in the job list after arrival.
            Assert.Same(mover.transform, Assert.Single(manager.objetsTransforms));
        }

        [Fact]
        public void ExitFromSceneLeavesTheJobOnArrivalAndJoinsAgainWhenReused()
        {
            var manager = JobManager();
            var mover = Mover(manager, TypeModeJob.ExitFromScene, Vector3.zero, Target, m =>
            {
                m.disableRendererWhenArrive = true;
                m.meshRenderer = NewChild(m.gameObject, "Mesh").AddComponent<MeshRenderer>(); // assigned in the inspector
            });
            var renderer = mover.meshRenderer;
            // The renderer to hide is the assigned child one, not a renderer on the mover's own
            // object.
            Assert.NotSame(mover.GetComponent<MeshRenderer>(), renderer);

            // On arrival in ExitFromScene mode, the mover leaves both job lists and its assigned
            // renderer is turned off.
            EngineLoop.Run(0.5f);
            Assert.Empty(manager.objetsTransforms);
            Assert.Empty(manager.MoveObjectJobs);
            Assert.False(renderer.enabled);
            var stopped = mover.transform.position;
            // It stops within 0.2 of the target, not necessarily on it, and then stays put.
            Assert.True(Vector3.Distance(stopped, Target) < 0.2f);
            EngineLoop.Run(0.5f);
            Assert.Equal(stopped, mover.transform.position);

            // Turning the object off and on makes it join the job list again with its renderer
            // enabled.
            mover.gameObject.SetActive(false);
            mover.gameObject.SetActive(true);
            Assert.Same(mover.transform, Assert.Single(manager.objetsTransforms));
            Assert.True(renderer.enabled);
        }

        [Fact]
        public void LeavingMoversTakeOnlyTheirOwnSlots()
        {
            var manager = JobManager();
            // Each leaver starts at x and moves z units along Z. The two with z = 1 arrive in the
            // same step within 0.2 s, while the z = 4 and z = 8 ones are still moving.
            MoveObjectJob Leaver(float x, float z) => Mover(manager, TypeModeJob.ExitFromScene, new Vector3(x, 0, 0),
                new Vector3(x, 0, z), m => Object.DestroyImmediate(m.GetComponent<MeshRenderer>())); // no renderer at all
            var first = Leaver(1, 1);
            Leaver(2, 1); // both arrive in the same step
            var third = Leaver(3, 4);
            var fourth = Leaver(4, 8);

            EngineLoop.Run(0.2f);
            // Only the two arrived slots are removed; the third and fourth keep their order.
            Assert.Equal(new[] { third.transform, fourth.transform }, manager.objetsTransforms);

            first.Activate(); // sent again, as the bubble manager does
            // The third mover gets a new end behind its start, z = -4, and must reach it.
            third.SetPosition(new Vector3(3, 0, -4));
            EngineLoop.Run(1.5f);
            Assert.True(Vector3.Distance(new Vector3(3, 0, -4), third.transform.position) < 0.2f);
            Assert.True(Vector3.Distance(new Vector3(4, 0, 8), fourth.transform.position) < 0.2f);
            // After 1.5 s every mover has arrived and left, including the first after its second
            // Activate.
            Assert.Empty(manager.objetsTransforms);
        }

        [Fact]
        public void PathMoversDropEveryObjectArrivingInTheSameStep()
        {
            var jobs = Make<MovementObjectJobs>(m => EmptyLists(m));
            MoveObjectLoop Loop(float x) => Make<MoveObjectLoop>(l =>
            {
                l.transform.position = new Vector3(x, 0, 0);
                l.TypeMoveObject = TypeMoveObject.Unique;
                l.MovementObjectJobs = jobs;
                l.MeshRenderer = l.gameObject.AddComponent<MeshRenderer>();
                l.entityToMove = l.transform;
                // Each loop's single point is only 0.05 away, so one fixed step finishes it.
                l.positionToRow = new List<Transform> { new GameObject("Point") { transform = { position = new Vector3(x, 0, 0.05f) } }.transform };
            });
            var loops = new[] { Loop(1), Loop(2) };
            // One node at Target, and both objects added below already sit there.
            var path = Make<MoveAsync>(m =>
            {
                m.isInGameplay = true;
                NewChild(m.gameObject, "Node").transform.position = Target;
            });
            path.AddObjectToMove(new GameObject("A") { transform = { position = Target } });
            path.AddObjectToMove(new GameObject("B") { transform = { position = Target } });

            EngineLoop.Step(0.02f); // one fixed step: every object is at its end
            // Both loops and both path objects are dropped in that one step, with none skipped
            // when another is removed.
            Assert.All(loops, l => Assert.False(l.MeshRenderer.enabled));
            Assert.Empty(jobs.objectTransforms);
            Assert.Empty((IList)Get(path, "_objectTransforms"));
        }

        [Fact]
        public void ReturnModeWaitsAtTheTargetThenMovesBackToTheOrigin()
        {
            var manager = JobManager();
            Mover(manager, TypeModeJob.ExitFromScene, Vector3.right, new Vector3(1, 0, 4)); // leaves during the wait
            var mover = Mover(manager, TypeModeJob.Return, Vector3.zero, Target);

            EngineLoop.Run(0.6f); // arrived at about 0.18 s, waiting 0.5 s
            Assert.True(mover.transform.position.z > 1.8f);
            EngineLoop.Run(0.15f); // moving back step by step
            // The wait ends near 0.68 s. By 0.75 s, about 0.07 s of return at 10 units a second
            // leaves z near 1.3.
            Assert.InRange(mover.transform.position.z, 1f, 1.8f);
            // By 1.05 s the 2 units back are covered.
            EngineLoop.Run(0.3f);
            Assert.True(mover.transform.position.z < 0.2f);
        }

        [Fact]
        public void RestoreModeJumpsBackToTheOriginAndRunsTheSamePathAgain()
        {
            var manager = JobManager();
            var mover = Mover(manager, TypeModeJob.Restore, Vector3.zero, Target);

            EngineLoop.Run(0.6f);
            Assert.True(mover.transform.position.z > 1.8f);
            EngineLoop.Run(0.1f); // the wait ends at about 0.68 s
            // Unlike Return, Restore jumps: z is already under 0.5 just after the wait ends
            // instead of passing through the midway values.
            Assert.True(mover.transform.position.z < 0.5f);
            EngineLoop.Run(0.2f);
            // The same path is run again, back past 1.8 within 0.2 s.
            Assert.True(mover.transform.position.z > 1.8f);
        }

        [Fact]
        public void BezierObjectFollowsTheCurveToThePlayerAndGoesBackToThePool()
        {
            var player = new GameObject("Player") { transform = { position = new Vector3(0, 0, 10) } };
            // The curve's end point is taken from this transform; moving it later changes where a
            // reused torpedo heads.
            Make<ObjectTargetPlayerManager>(m => m.playerTransform = player.transform);
            var curves = Make<CurvedMovementManager>(m => EmptyLists(m));
            var pool = PoolOf(Prefab("Torpedo", p =>
            {
                p.AddComponent<RecycleObject>();
                var curve = p.AddComponent<CurveObjects>();
                curve.typeCurve = TypeCurve.Bezier;
                curve.timeToArrived = 1f;
                Set(curve, "offset", new Vector3(5, 0, 5)); // the control point
            }), 1);
            var manager = PoolManager<ObjectManagerPlayer>(pool);
            // The request places the torpedo at the given start, and its curve begins there.
            var torpedo = manager.Request(pool, Vector3.zero).ObjectPool;

            EngineLoop.Run(0.5f);
            // t = 0.5: 0.25 * start + 0.5 * control + 0.25 * end
            Assert.True(Vector3.Distance(new Vector3(2.5f, 0, 5), torpedo.transform.position) < 0.05f);
            Assert.True(torpedo.activeSelf);

            EngineLoop.Run(0.6f);
            // Past timeToArrived of 1 s, it is inactive, its bezier slot 0 is off and the pool has
            // its one object back.
            Assert.False(torpedo.activeSelf);
            Assert.False(curves.canExecuteBezier[0]);
            Assert.Equal(1, pool.objectsAvailable);

            // Reused from a new start toward the player's new place.
            player.transform.position = new Vector3(10, 0, 0);
            // The new start is (0,0,5) and the end is the player's new place, (10,0,0).
            Assert.Same(torpedo, manager.Request(pool, new Vector3(0, 0, 5)).ObjectPool);
            EngineLoop.Run(0.5f);
            // The control point stays at (5,0,5): 0.25·(0,0,5) + 0.5·(5,0,5) + 0.25·(10,0,0) =
            // (5,0,3.75).
            Assert.True(Vector3.Distance(new Vector3(5, 0, 3.75f), torpedo.transform.position) < 0.05f);
            EngineLoop.Run(0.6f);
            Assert.False(torpedo.activeSelf);
        }

        /// <summary>
        /// With a nonzero offset the curve is expected to hold twice longCurve samples, 2 × 16 =
        /// 32.
        /// </summary>
        [Theory]
        [InlineData(1f, 32)]
        [InlineData(0f, 16)] // a straight line, sampled as often as the inspector's longCurve says
        public void SampledCurveObjectSpawnedAtOnceReachesThePlayerAndGoesBackToThePool(float offset, int samples)
        {
            var player = new GameObject("Player") { transform = { position = new Vector3(0, 0, 20) } };
            Make<ObjectTargetPlayerManager>(m => m.playerTransform = player.transform);
            var curves = Make<CurvedMovementManager>(m => EmptyLists(m));
            var pool = PoolOf(Prefab("Mine", p =>
            {
                p.AddComponent<RecycleObject>();
                var curve = p.AddComponent<CurveObjects>();
                curve.speed = 20f;
                curve.longCurve = 16;
                Set(curve, "offset", new Vector3(offset, 0, 0));
            }), 1);
            var manager = PoolManager<ObjectManagerPlayer>(pool);
            EngineLoop.Step(0.02f); // the managers start

            var mine = manager.Request(pool, Vector3.zero).ObjectPool;
            EngineLoop.Run(0.5f);
            Assert.True(mine.activeSelf && mine.transform.position.z > 5f);
            // positionList keeps one list of sample points per curve entry, and entry 0 belongs to
            // this mine.
            Assert.Equal(samples, ((List<List<Vector3>>)Get(curves, "positionList"))[0].Count);
            // 120 steps of 1/60 s bounds the wait at 2 s; the loop ends as soon as the mine goes
            // back to the pool.
            for (var i = 0; i < 120 && mine.activeSelf; i++) EngineLoop.Step(1f / 60f); // the last sample is the player's place
            Assert.False(mine.activeSelf);
            var parked = mine.transform.position;
            EngineLoop.Run(0.5f);
            // Once parked it no longer moves, and the pool counts it as available.
            Assert.Equal(parked, mine.transform.position);
            Assert.Equal(1, pool.objectsAvailable);

            Assert.Same(mine, manager.Request(pool, Vector3.zero).ObjectPool); // reused: it takes its own entry again
            EngineLoop.Run(0.5f);
            Assert.True(mine.transform.position.z > 5f);
            // After reuse the curve list still has one entry, so reuse does not add a second one.
            Assert.Single(curves.curveObjectsList);
        }

        [Fact]
        public void RotatorTurnsOnlyWhileTheActivatorIsInsideItsArea()
        {
            var area = Make<ActivationMode>(a => Set(a, "tagActivator", "Player")); // on its own object
            var rotator = Make<RotateObjectsAsync>(r =>
            {
                EmptyLists(r);
                Set(r, "activationMode", area);
                Set(r, "modeRotate", ModeRotateJob.Single);
                Set(r, "activationModeOption", ActivationModeOption.ByTriggerArea);
                Set(r, "speedRotation", 1f);
                Set(r, "directionRotation", Vector3.up); // radians per second about Y
            });
            var manager = Make<RotateObjectsManage>(m =>
            {
                EmptyLists(m);
                m.individualRotation = true;
                Set(m, "activationModeOption", ActivationModeOption.ByTriggerArea);
                Set(m, "_activationMode", area);
            });
            var spinner = Make<RotateObject>(r =>
            {
                r.gameObject.AddComponent<MeshRenderer>();
                Set(r, "rotateObjectsManage", manager);
                Set(r, "direction", new Vector3(0, 57.3f, 0)); // degrees per second about Y
                Set(r, "speedRotation", 1f);
            });
            var player = Body("Player");

            // An Enemy entering the area starts neither rotator.
            area.SendMessage("OnTriggerEnter", Body("Enemy"));
            EngineLoop.Run(0.5f);
            Assert.InRange(HeadingOff(rotator.transform, 0f), 0f, 0.01f);
            Assert.InRange(HeadingOff(spinner.transform, 0f), 0f, 0.01f);

            area.SendMessage("OnTriggerEnter", player);
            EngineLoop.Run(1f);
            // One radian a second and 57.3 degrees a second both give about 57.3° after 1 s, since
            // one radian is about 57.3 degrees.
            Assert.InRange(HeadingOff(rotator.transform, 57.3f), 0f, 2f);
            Assert.InRange(HeadingOff(spinner.transform, 57.3f), 0f, 2f);

            area.SendMessage("OnTriggerExit", player);
            // After the exit both keep their heading, still within 2° of 57.3 a second later.
            EngineLoop.Run(1f);
            Assert.InRange(HeadingOff(rotator.transform, 57.3f), 0f, 2f);
            Assert.InRange(HeadingOff(spinner.transform, 57.3f), 0f, 2f);
        }

        [Fact]
        public void RotateManagerKeepsTheOthersTurningAndTakesBackAReenabledObject()
        {
            var manager = Make<RotateObjectsManage>(m =>
            {
                EmptyLists(m);
                m.individualRotation = true;
                Set(m, "activationModeOption", ActivationModeOption.Disable);
            });
            RotateObject Spinner(float start = 0f) => Make<RotateObject>(r =>
            {
                r.transform.rotation = Quaternion.Euler(0, start, 0);
                r.gameObject.AddComponent<MeshRenderer>();
                Set(r, "rotateObjectsManage", manager);
                Set(r, "rotateType", RotateType.Global);
                Set(r, "direction", new Vector3(0, 90, 0)); // degrees per second about Y
                Set(r, "speedRotation", 1f);
            });
            var first = Spinner();
            var second = Spinner();
            // This spinner starts at 90°, so it should read 180° after a second at 90° a second.
            var turned = Spinner(90f);

            EngineLoop.Run(1f);
            Assert.InRange(HeadingOff(first.transform, 90f), 0f, 3f);
            Assert.InRange(HeadingOff(turned.transform, 180f), 0f, 3f);

            first.gameObject.SetActive(false);
            // Disabling resets the rotation to identity, and the spinner that stays enabled is
            // expected to take id 0.
            Assert.Equal(Quaternion.identity, first.transform.rotation);
            Assert.Equal(0, second.idObject);
            EngineLoop.Run(0.5f);
            first.gameObject.SetActive(true);
            // The first spinner turns only for the last 0.5 s after coming back, 90 × 0.5 = 45°.
            // The second never stops and turns for 2 s, reaching 180°.
            EngineLoop.Run(0.5f);

            Assert.InRange(HeadingOff(second.transform, 180f), 0f, 3f);
            Assert.InRange(HeadingOff(first.transform, 45f), 0f, 3f);
            // Three speed entries again, so re-enabling did not add a fourth.
            Assert.Equal(3, manager._speedRotations.Count);
        }

        [Theory]
        [InlineData(FrameRateOptions.UpdateFrame120FPS, ActivationModeOption.Disable)]
        [InlineData(FrameRateOptions.UpdateFrameRate2, ActivationModeOption.ByMeshRenderer)] // with no renderer to wait for
        public void TimedMoversAndRotatorsRunAt120And2UpdatesASecond(FrameRateOptions rate, ActivationModeOption mode)
        {
            var from = new GameObject("From").transform;
            var to = new GameObject("To") { transform = { position = Target } }.transform;
            // Builds a component with emptied lists, the theory's rate and activation mode, and
            // any extra fields given as pairs.
            T Timed<T>(params (string field, object value)[] fields) where T : Component => Make<T>(m =>
            {
                EmptyLists(m);
                Set(m, "frameRateOptions", rate);
                Set(m, "activationModeOption", mode);
                foreach (var (field, value) in fields) Set(m, field, value);
            });
            var movers = new Component[]
            {
                Timed<MoveAndReturnObjectSingle>(("fromTarget", from), ("toTarget", to), ("speedMovables", 1f), ("localFrameRate", true)),
                Timed<MoveAndRestoreObjectSingle>(("fromTarget", from), ("toTarget", to), ("speedMovables", 1f), ("localFrameRate", true)),
                Timed<MoveToPosition>(("fromTarget", from), ("toTarget", to), ("speedMovables", 1f))
            };
            var rotator = Timed<RotateObjectsAsync>(("modeRotate", ModeRotateJob.Single), ("directionRotation", Vector3.up),
                ("speedRotation", 1f)); // one radian a second
            var members = new List<Transform> { new GameObject("A").transform, new GameObject("B").transform };
            Timed<RotateObjectsManage>(("generalRotation", true), ("modeRotate", ModeRotateGroup.Group),
                ("setTransformsManual", true), ("_objectsForRotation", members),
                ("directionRotation", new Vector3(0, 90, 0)), ("speedRotation", 1f)); // one group, turned alike

            EngineLoop.Run(1.2f); // each step covers the time since the last one
            Assert.All(movers, m => Assert.InRange(m.transform.position.z, 0.95f, 1.25f)); // 1 unit a second
            // At 120 updates a second, 1 rad a second for 1.2 s gives about 69°. At 2 updates a
            // second the last update at 1.0 s gives about 57°, so the range covers both.
            Assert.InRange(HeadingOff(rotator.transform, 0f), 55f, 70f);
            // At 90° a second for 1.2 s the group turns about 108° at 120 updates a second and 90°
            // at 2 a second.
            Assert.All(members, m => Assert.InRange(HeadingOff(m, 0f), 88f, 110f));

            foreach (var m in movers) m.gameObject.SetActive(false); // stops their coroutines
            foreach (var m in movers) m.gameObject.SetActive(true);
            // After re-enabling they continue from where they stood, not from the start transform:
            // 1 + 0.55 ≈ 1.55, within the range at either rate.
            EngineLoop.Run(0.55f);
            Assert.All(movers, m => Assert.InRange(m.transform.position.z, 1.45f, 1.8f));
        }

        [Fact]
        public void MoveAndReturnGoesToTheTargetWaitsAndComesBack()
        {
            var from = new GameObject("From").transform;
            var to = new GameObject("To") { transform = { position = Target } }.transform;
            // No speed is set here, so the 5 units a second noted below is the component's own
            // default.
            var platform = Make<MoveAndReturnObjectSingle>(m =>
            {
                Set(m, "fromTarget", from);
                Set(m, "toTarget", to);
                Set(m, "localFrameRate", true); // one step a frame
                Set(m, "activationModeOption", ActivationModeOption.Disable);
            });

            EngineLoop.Run(0.5f); // 5 units a second: there at 0.4 s
            Assert.Equal(Target, platform.transform.position);
            EngineLoop.Run(0.8f); // waiting 1 s
            Assert.Equal(Target, platform.transform.position);
            platform.gameObject.SetActive(false); // cuts the wait short
            platform.gameObject.SetActive(true);
            EngineLoop.Run(0.6f);
            // After the cut wait it heads back: 2 units at 5 a second takes 0.4 s, so it is at the
            // origin within 0.6 s.
            Assert.Equal(Vector3.zero, platform.transform.position);
        }
    }
}
