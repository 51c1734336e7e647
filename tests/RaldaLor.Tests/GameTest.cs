using System;
using System.IO;
using System.Reflection;
using RaldaLor.Scripts.GameplaySystem.BossDesignBuild;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild.DataFlow;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RaldaLor.Tests
{
    /// <summary>
    /// Base of every test: a fresh engine (no objects, scenes or time) and a data folder of its own.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string DataFolder;

        protected GameTest()
        {
            EngineLoop.Reset();
            DataFolder = Path.Combine(Path.GetTempPath(), "raldalor-tests", Guid.NewGuid().ToString("N"));
            Application.SetDataFolder(DataFolder);
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            try { Directory.Delete(DataFolder, true); } catch (IOException) { }
        }

        /// <summary>Sets a serialized field, as a scene or prefab file would.</summary>
        public static T Set<T>(T target, string field, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (info == null) continue;
                info.SetValue(target, value);
                return target;
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        public static object Get(object target, string field)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (info != null) return info.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>
        /// A GameObject holding a new component of type T; setup runs before its Awake and OnEnable, as a
        /// scene file's field values would.
        /// </summary>
        public static T Make<T>(Action<T> setup = null) where T : Component
        {
            var gameObject = Inactive(typeof(T).Name);
            var component = gameObject.AddComponent<T>();
            setup?.Invoke(component);
            gameObject.SetActive(true);
            return component;
        }

        /// <summary>
        /// A component as a scene file holds it: its panels, texts and images set to plain objects of their own, then
        /// the fields the test names.
        /// </summary>
        public static T Wired<T>(Action<T> setup = null) where T : Component => Make<T>(c =>
        {
            foreach (var field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.FieldType == typeof(InteractionFeelComponent)) field.SetValue(c, Make<InteractionFeelComponent>());
                else if (field.FieldType == typeof(GameObject)) field.SetValue(c, new GameObject(field.Name));
                else if (field.FieldType == typeof(GameObject[])) field.SetValue(c, new GameObject[0]);
                else if (field.FieldType == typeof(TextMeshProUGUI)) field.SetValue(c, Make<TextMeshProUGUI>());
                else if (field.FieldType == typeof(Image)) field.SetValue(c, Make<Image>());
            }
            setup?.Invoke(c);
        });

        public static GameObject Inactive(string name)
        {
            var gameObject = new GameObject(name);
            gameObject.SetActive(false);
            return gameObject;
        }

        public static GameObject NewChild(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform);
            return child;
        }

        /// <summary>Sets a feel's generic action (any of the three feel types) to switch one GameObject.</summary>
        public static T SwitchOneObject<T>(T feel, GameObject target) where T : Component
        {
            Set(feel, "hasInvokeGameObjectGenericInteraction", true);
            Set(feel, "typeInteractionGameObjectGeneric", TypeInteractionGameObjectGeneric.Single);
            return Set(feel, "gameObjectGeneric", target);
        }

        /// <summary>A feel component whose Enable/DisableAction switch the target on and off, as the scenes wire them.</summary>
        public static InteractionFeelComponent Feel(GameObject target) =>
            Make<InteractionFeelComponent>(feel => SwitchOneObject(feel, target));

        /// <summary>A lite feel in generic mode: ExecuteFeeling(state) switches the target on or off.</summary>
        public static InteractionFeelLite FeelLite(GameObject target) => Make<InteractionFeelLite>(feel =>
        {
            Set(feel, "modeScript", ModeInteractionScript.Generic);
            SwitchOneObject(feel, target);
        });

        /// <summary>A minimal feel in generic mode that switches the targets (its Multiple list).</summary>
        public static InteractionFeelMinimal FeelMinimal(params GameObject[] targets) => Make<InteractionFeelMinimal>(feel =>
        {
            Set(feel, "typeInteraction", InteractionFeelMinimal.TypeInteraction.Generic);
            Set(feel, "hasInvokeGameObjectGenericInteraction", true);
            Set(feel, "typeInteractionGameObjectGeneric", TypeInteractionGameObjectGeneric.Multiple);
            feel.gameObjectsGeneric = targets;
        });

        /// <summary>A sequence step: timeExecute seconds after its sequence starts it switches shows on and hides off.</summary>
        public static SequenceComponent SwitchStep(float timeExecute, GameObject shows, GameObject hides = null,
            bool skip = false) => new SequenceComponent
        {
            timeExecute = timeExecute,
            skip = skip,
            step = Make<StepSequence>(s =>
            {
                s.enabledSequence = FeelLite(shows);
                s.disableSequence = hides == null ? null : FeelLite(hides);
            })
        };

        public static ObjectScriptableObject PoolOf(GameObject prefab, int size)
        {
            var pool = ScriptableObject.CreateInstance<ObjectScriptableObject>();
            pool.name = prefab.name;
            pool.quantityPoolObjets = size;
            pool.objectIdentifier = new ObjectIdentifier { objectEntity = prefab };
            return pool;
        }

        /// <summary>
        /// An inactive pool object as a scene holds it: an inventory with the pools and a factory. Add its other
        /// components, then activate it.
        /// </summary>
        public static GameObject PoolObject(string name, params ObjectScriptableObject[] pools)
        {
            var gameObject = Inactive(name);
            Set(gameObject.AddComponent<InventoryObjectsManage>(), "ObjectsTypePlayerInitial", pools);
            gameObject.AddComponent<FactoryObjectsManage>();
            return gameObject;
        }

        /// <summary>A pool object with nothing else on it, activated: its factory hands out the pools' objects.</summary>
        public static FactoryObjectsManage Factory(string name, params ObjectScriptableObject[] pools)
        {
            var gameObject = PoolObject(name, pools);
            gameObject.SetActive(true);
            return gameObject.GetComponent<FactoryObjectsManage>();
        }

        public static DataItemSettings DataItem(string id, ContainerTypeData container, DataItemType type, int valueToCount)
        {
            var item = ScriptableObject.CreateInstance<DataItemSettings>();
            item.IdData = id;
            item.typeDataContainer = container;
            item.dataItemType = type;
            item.valueToCount = valueToCount;
            return item;
        }
    }
}
