/*
 * Exercises pooled objects from start to finish: a manager hands out copies from a pool, a
 * released or switched-off copy is handed out again, a factory places pool variants at point
 * transforms, and a generator spawns on a timer within a live limit. Each test builds its scene
 * with the Prefab and PoolManager helpers of ObjectsTest and the pool and setter helpers they rest
 * on. Time is then driven with EngineLoop.Run so that timers and scheduled calls fire. Request
 * returns a result whose ObjectPool is the handed-out GameObject, or null when no copy is free.
 */
using System.Collections.Generic;
using System.Linq;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactorySpecially;
using RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Generator;
using RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Object;
using UnityEngine;
using Xunit;

namespace RaldaLor.Tests
{
    public class ObjectsPoolTests : ObjectsTest
    {
        [Fact]
        public void PoolHandsOutItsObjectsAndReusesAReleasedOne()
        {
            // A pool of two copies; PoolManager adds the manager to an object holding the pool and
            // switches that object on, so the manager is live before the first Request.
            var pool = PoolOf(Prefab("Crate", p => p.AddComponent<RecycleObject>()), 2);
            var manager = PoolManager<ObjectManagerPlayer>(pool);

            // Request must switch the copy on and place it at the given position, as the asserts
            // below check.
            var first = manager.Request(pool, new Vector3(1, 2, 3)).ObjectPool;
            var second = manager.Request(pool, new Vector3(4, 5, 6)).ObjectPool;
            Assert.NotSame(first, second);
            Assert.True(first.activeSelf && second.activeSelf);
            Assert.Equal(new Vector3(1, 2, 3), first.transform.position);

            // Release is expected to switch the copy off and move it back to the origin, so the
            // next Request has to set the position itself.
            first.GetComponent<RecycleObject>().Release();
            Assert.False(first.activeSelf);
            Assert.Equal(Vector3.zero, first.transform.position);

            // With the second copy still out, the only free one is the released first copy, so the
            // pool must hand it out again instead of making a new object.
            var third = manager.Request(pool, new Vector3(7, 8, 9)).ObjectPool;
            Assert.Same(first, third);
            Assert.True(third.activeSelf);
            Assert.Equal(new Vector3(7, 8, 9), third.transform.position);
        }

        [Fact]
        public void EmptyPoolGivesNothingUntilAnObjectInUseIsSwitchedOff()
        {
            // A pool size of one makes the second request find nothing free.
            var pool = PoolOf(Prefab("Crate", p => p.AddComponent<RecycleObject>()), 1);
            var manager = PoolManager<ObjectManagerPlayer>(pool);
            var only = manager.Request(pool, Vector3.one).ObjectPool;

            // An exhausted pool gives a null result, not an extra object.
            Assert.Null(manager.Request(pool, Vector3.one));

            only.SetActive(false); // an object switched off in play goes back by itself
            Assert.Same(only, manager.Request(pool, Vector3.up).ObjectPool);
        }

        [Fact]
        public void RequestSkipsSlotsStillInUse()
        {
            // All three copies are taken and then the middle one is released, so the next request
            // has to pass over busy slot 0 and pick slot 1, not busy slot 2.
            var pool = PoolOf(Prefab("Crate", p => p.AddComponent<RecycleObject>()), 3);
            var manager = PoolManager<ObjectManagerPlayer>(pool);
            var taken = Enumerable.Range(0, 3).Select(_ => manager.Request(pool, Vector3.zero).ObjectPool).ToArray();

            taken[1].GetComponent<RecycleObject>().Release();

            var next = manager.Request(pool, Vector3.right).ObjectPool;
            Assert.Same(taken[1], next);
            // The other two staying active shows that no copy still in use was taken back.
            Assert.True(taken[0].activeSelf && taken[2].activeSelf);
        }

        [Fact]
        public void AutoRecycledObjectGoesBackAfterItsTime()
        {
            // With autoRecycle and useCustomTime set, customRecycleTime of 1 second makes the shot
            // switch itself off one second after it is handed out.
            var pool = PoolOf(Prefab("Shot", p =>
            {
                var recycle = p.AddComponent<RecycleObject>();
                recycle.autoRecycle = true;
                recycle.useCustomTime = true;
                recycle.customRecycleTime = 1f;
            }), 1);
            var manager = PoolManager<ObjectManagerPlayer>(pool);
            var shot = manager.Request(pool, Vector3.one).ObjectPool;

            // 0.9 s is just short of the 1 s timer, and 0.9 + 0.2 = 1.1 s is past it.
            EngineLoop.Run(0.9f);
            Assert.True(shot.activeSelf);
            EngineLoop.Run(0.2f);
            Assert.False(shot.activeSelf);
            // The recycled shot is the pool's only copy, so it is handed out again and its timer
            // starts over.
            Assert.Same(shot, manager.Request(pool, Vector3.one).ObjectPool);

            // Half a second into the second run it is switched off by hand. After 2 s more its
            // timer has also run out, and objectsAvailable of 1 shows that the expired timer did
            // not return the object a second time.
            EngineLoop.Run(0.5f);
            shot.SetActive(false); // switched off before its time is up
            EngineLoop.Run(2f);
            Assert.Equal(1, pool.objectsAvailable); // back once
        }

        /// <summary>
        /// Builds a factory over two pools, Red and Blue, of two copies each, plus two point
        /// transforms at z 5 and z 10. The serialized fields a scene would fill are set directly,
        /// with an empty entities list for the factory to fill.
        /// </summary>
        private static (FactorySpeciallyComponent factory, Transform[] points) VariantFactory(TypeFactoryComponent type)
        {
            var pools = new[] { "Red", "Blue" }
                .Select(n => PoolOf(Prefab(n, p => p.AddComponent<RecycleObject>()), 2)).ToArray();
            var factory = PoolManager<FactorySpeciallyComponent>(pools);
            var points = new[] { new Vector3(0, 0, 5), new Vector3(0, 0, 10) }
                .Select(v => new GameObject("Point") { transform = { position = v } }.transform).ToArray();
            factory.typeFactoryComponent = type;
            factory.objectScriptableObjects = pools;
            factory.positionComponent = points.ToList();
            factory.entities = new List<GameObject>();
            return (factory, points);
        }

        [Fact]
        public void IndividualFactoryShowsOnlyTheChosenVariantAtItsPoint()
        {
            var (factory, points) = VariantFactory(TypeFactoryComponent.Individual);

            // In Individual mode, index 0 shows only the Red variant, parented to point 0; the
            // name Red(Clone) marks it as an instance of that prefab.
            factory.SetCurrentElementComponent(0);
            var red = Assert.Single(factory.entities);
            Assert.Equal("Red(Clone)", red.name);
            Assert.Same(points[0], red.transform.parent);

            // Switching to index 1 replaces Red with Blue at point 1 and switches the Red instance
            // off, so entities holds just the current one.
            factory.SetCurrentElementComponent(1);
            var blue = Assert.Single(factory.entities);
            Assert.Equal("Blue(Clone)", blue.name);
            Assert.Same(points[1], blue.transform.parent);
            Assert.Equal(points[1].position, blue.transform.position);
            Assert.False(red.activeSelf);
        }

        [Fact]
        public void GroupFactoryShowsEveryVariantAtItsOwnPoint()
        {
            var (factory, points) = VariantFactory(TypeFactoryComponent.Group);

            // In Group mode one call places Red at point 0 and Blue at point 1, in pool order, and
            // all of them are active.
            factory.SetCurrentElementComponent(0);

            Assert.Equal(new[] { "Red(Clone)", "Blue(Clone)" }, factory.entities.Select(e => e.name));
            Assert.Equal(points, factory.entities.Select(e => e.transform.parent));
            Assert.All(factory.entities, e => Assert.True(e.activeSelf));

            // RecycleFactory runs before the second setup, so that setup starts from an empty
            // entities list, as the two-element result below requires.
            factory.RecycleFactory();
            factory.useSameComponent = true; // the first variant at every point
            // With useSameComponent set, both points get the first pool's variant, and each copy
            // sits at its point's position.
            factory.SetCurrentElementComponent(0);
            Assert.Equal(new[] { "Red(Clone)", "Red(Clone)" }, factory.entities.Select(e => e.name));
            Assert.Equal(points.Select(p => p.position), factory.entities.Select(e => e.transform.position));
        }

        /// <summary>
        /// Builds a generator that spawns one wave of total objects by time, from a pool of four,
        /// over two spawn points at x 1 and x 2, with at most maxLive alive at once. Judging by the
        /// tests below, it spawns one object at once and then one every timeToAction second.
        /// </summary>
        private static (ObjectGeneratorInstance generator, Vector3[] spawns) Generator(int total, int maxLive)
        {
            var pool = PoolOf(Prefab("Mine", p => p.AddComponent<RecycleObject>()), 4);
            var spawns = new[] { new Vector3(1, 0, 0), new Vector3(2, 0, 0) };
            // All fields are set through Set before the object is switched on at the end, so the
            // generator starts with its full setup.
            var go = PoolObject("Generator", pool);
            var generator = go.AddComponent<ObjectGeneratorInstance>();
            Set(generator, "typeSpawnObjects", TypeSpawnObjects.ByTime);
            Set(generator, "waveQuantity", 1);
            Set(generator, "quantityObjectByWave", total);
            Set(generator, "maxObjectLive", maxLive);
            Set(generator, "timeToAction", 1f);
            Set(generator, "objectSriptable", pool);
            Set(generator, "positionToSpawnObject",
                spawns.Select(v => new GameObject("Spawn") { transform = { position = v } }.transform).ToArray());
            // _objectsCreate gets the empty list a scene would hold, because the tests read it to
            // find the live spawns.
            generator._objectsCreate = new List<GameObject>();
            go.SetActive(true);
            return (generator, spawns);
        }

        [Fact]
        public void GeneratorSpawnsByTimeAcrossItsPointsAndHoldsAtTheLiveLimit()
        {
            var (generator, spawns) = Generator(total: 3, maxLive: 2);

            // By 1.5 s two objects are out, at point 0 and then point 1, which reaches maxLive 2.
            EngineLoop.Run(1.5f);
            var live = generator._objectsCreate.ToList();
            Assert.Equal(new[] { spawns[0], spawns[1] }, live.Select(o => o.transform.position));

            // A further second would spawn again, but the limit holds, so objectsRemains stays at
            // 3 − 2 = 1.
            EngineLoop.Run(1f);
            Assert.Equal(2, generator._objectsCreate.Count); // at the limit: nothing new
            Assert.Equal(1, generator.objectsRemains);

            live[0].SetActive(false); // destroyed in play: back to the pool, a slot frees up
            // Once a slot is free, the next tick spawns the last object back at point 0, and
            // objectsRemains reaches 0.
            EngineLoop.Run(1f);
            Assert.Equal(0, generator.objectsRemains);
            Assert.Equal(spawns[0], generator._objectsCreate.Last().transform.position);

            generator._objectsCreate.ForEach(o => o.SetActive(false)); // room again, but nothing left
            var finished = 0;
            // Counts the log messages containing "finished" over 3 s; exactly one means the end is
            // reported once, not on every tick.
            Application.LogCallback count = (m, _, _) => finished += m.Contains("finished") ? 1 : 0;
            Application.logMessageReceived += count;
            EngineLoop.Run(3f);
            Application.logMessageReceived -= count;
            Assert.Equal(1, finished); // the repeat stops once all are out
        }

        [Fact]
        public void DisabledGeneratorStopsSpawning()
        {
            // With total 4 and a limit of 4, the first spawn comes at once, leaving 3 after 0.5 s.
            var (generator, _) = Generator(total: 4, maxLive: 4);
            EngineLoop.Run(0.5f);
            Assert.Equal(3, generator.objectsRemains);

            // While disabled for 3 s nothing spawns; after it is enabled again, half a second is
            // enough for the next spawn, which drops the count to 2.
            generator.enabled = false;
            EngineLoop.Run(3f);

            Assert.Equal(3, generator.objectsRemains);
            generator.enabled = true; // spawning goes on
            EngineLoop.Run(0.5f);
            Assert.Equal(2, generator.objectsRemains);
        }
    }
}
