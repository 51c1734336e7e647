using System;
using System.Collections;
using System.Reflection;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.DirectionalMovement;
using UnityEngine;

namespace RaldaLor.Tests
{
    /// <summary>
    /// Shared scene-building for the object tests: pooled prefabs, a pool on a manager object, and
    /// the empty serialized lists a scene file would give a component.
    /// </summary>
    public abstract class ObjectsTest : GameTest
    {
        /// <summary>An inactive prefab (as a pooled asset is); build adds its components.</summary>
        protected static GameObject Prefab(string name, Action<GameObject> build = null)
        {
            var prefab = Inactive(name);
            build?.Invoke(prefab);
            return prefab;
        }

        /// <summary>Inventory, factory and a manager component T on one object, as the pool objects are set up in a scene.</summary>
        protected static T PoolManager<T>(params ObjectScriptableObject[] pools) where T : Component
        {
            var go = PoolObject("Pool " + typeof(T).Name, pools);
            var manager = go.AddComponent<T>();
            go.SetActive(true);
            return manager;
        }

        /// <summary>Gives every null List field the empty list that a saved scene holds.</summary>
        protected static T EmptyLists<T>(T target)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                                     BindingFlags.DeclaredOnly))
                {
                    if (typeof(IList).IsAssignableFrom(field.FieldType) && field.FieldType.IsGenericType &&
                        field.GetValue(target) == null)
                        field.SetValue(target, Activator.CreateInstance(field.FieldType));
                }
            }
            return target;
        }

        protected static MoveObjectJobManage JobManager() => Make<MoveObjectJobManage>(m => EmptyLists(m));

        /// <summary>A job mover (with its renderer) at from, heading to "to"; setup runs before it wakes.</summary>
        protected static MoveObjectJob Mover(MoveObjectJobManage manager, TypeModeJob mode, Vector3 from, Vector3 to,
            Action<MoveObjectJob> setup = null)
        {
            var settings = ScriptableObject.CreateInstance<MoveObjectJobSo>();
            settings.speedMovement = 10f;
            settings.timeToRevertAction = 0.5f;
            settings.typeModeJob = mode;
            var go = Inactive("Mover");
            go.transform.position = from;
            go.AddComponent<MeshRenderer>();
            var mover = go.AddComponent<MoveObjectJob>();
            Set(mover, "moveSettings", settings);
            mover.moveObjectJobManage = manager;
            mover.toTarget = to;
            setup?.Invoke(mover);
            go.SetActive(true);
            return mover;
        }

        /// <summary>How far (degrees) a transform's heading about Y is from the expected one.</summary>
        protected static float HeadingOff(Transform transform, float expected)
        {
            var forward = transform.rotation * Vector3.forward;
            var heading = (float)(Math.Atan2(forward.x, forward.z) * 180.0 / Math.PI);
            return Mathf.Abs(Mathf.DeltaAngle(heading, expected));
        }

        /// <summary>A collider with a tag and layer, to hand to contact messages.</summary>
        protected static Collider Body(string tag, int layer = 0)
        {
            var go = new GameObject(tag) { tag = tag, layer = layer };
            return go.AddComponent<BoxCollider>();
        }
    }
}
