// Stand-in for Unity's JsonUtility (UnityEngine JSON serialization module), over Newtonsoft.Json with Unity's field rules:
// public fields and [SerializeField] non-public fields (never properties, static, readonly or [NonSerialized] fields);
// nested classes/structs only when marked [Serializable]; arrays and List<T> of those; enums as numbers; a null string,
// list or serializable class is written as "", [] or a default instance; UnityEngine.Object references are written as
// {"instanceID": id} and never read back by value. ISerializationCallbackReceiver is called before writing and after reading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class JsonUtility
    {
        // Unity stops following nested serializable classes at this depth.
        private const int MaxDepth = 10;

        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
                return "";
            Type type = obj.GetType();
            if (IsPlainValue(type) || IsListType(type))
                throw new ArgumentException("JSON must represent an object type.");
            JObject json = WriteObject(obj, type, 0);
            return json.ToString(prettyPrint ? Formatting.Indented : Formatting.None);
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrWhiteSpace(json))
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (typeof(Object).IsAssignableFrom(type))
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            if (IsPlainValue(type) || IsListType(type))
                throw new ArgumentException("JSON must represent an object type.");

            // Malformed text raises Newtonsoft's JsonReaderException here, whereas Unity's
            // FromJson throws an ArgumentException for a JSON parse error.
            JObject data = JObject.Parse(json);
            object target = NewInstance(type);
            return ReadObject(target, type, data, 0);
        }

        // ---- writing ----

        private static JObject WriteObject(object obj, Type type, int depth)
        {
            if (obj is ISerializationCallbackReceiver receiver)
                receiver.OnBeforeSerialize();

            var json = new JObject();
            foreach (FieldInfo field in SerializedFields(type))
            {
                if (depth >= MaxDepth && IsNestedObject(field.FieldType))
                    continue;
                json[field.Name] = WriteValue(field.GetValue(obj), field.FieldType, depth);
            }
            return json;
        }

        private static JToken WriteValue(object value, Type type, int depth)
        {
            if (type == typeof(string))
                return new JValue((string)value ?? "");
            if (type.IsEnum)
                return new JValue(Convert.ToInt64(value));
            if (IsPlainValue(type))
                return new JValue(value);
            if (typeof(Object).IsAssignableFrom(type))
            {
                var unityObject = value as Object;
                return new JObject { ["instanceID"] = unityObject != null ? unityObject.GetInstanceID() : 0 };
            }
            if (IsListType(type))
            {
                Type element = ElementType(type);
                var array = new JArray();
                if (value != null)
                {
                    foreach (object item in (IEnumerable)value)
                        array.Add(WriteValue(item, element, depth + 1));
                }
                return array;
            }

            // a [Serializable] class or struct
            if (value == null)
                value = NewInstance(type);
            return WriteObject(value, type, depth + 1);
        }

        // ---- reading ----

        private static object ReadObject(object target, Type type, JObject data, int depth)
        {
            foreach (FieldInfo field in SerializedFields(type))
            {
                if (!data.TryGetValue(field.Name, out JToken token))
                    continue;
                if (typeof(Object).IsAssignableFrom(field.FieldType))
                    continue;
                if (depth >= MaxDepth && IsNestedObject(field.FieldType))
                    continue;
                field.SetValue(target, ReadValue(token, field.FieldType, field.GetValue(target), depth));
            }

            if (target is ISerializationCallbackReceiver receiver)
                receiver.OnAfterDeserialize();
            return target;
        }

        private static object ReadValue(JToken token, Type type, object current, int depth)
        {
            if (type == typeof(string))
                return token.Type == JTokenType.Null ? "" : token.ToString();
            if (type.IsEnum)
                return Enum.ToObject(type, token.Value<long>());
            if (IsPlainValue(type))
                return token.ToObject(type);
            if (IsListType(type))
            {
                Type element = ElementType(type);
                var items = new List<object>();
                if (token is JArray array)
                {
                    foreach (JToken item in array)
                    {
                        items.Add(typeof(Object).IsAssignableFrom(element)
                            ? null
                            : ReadValue(item, element, null, depth + 1));
                    }
                }

                if (type.IsArray)
                {
                    Array result = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++)
                        result.SetValue(items[i], i);
                    return result;
                }

                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in items)
                    list.Add(item);
                return list;
            }

            // a [Serializable] class or struct: filled in place (a struct through its boxed copy)
            object target = current ?? NewInstance(type);
            if (token is JObject data)
                return ReadObject(target, type, data, depth + 1);
            return target;
        }

        // Like the engine, a class with no parameterless constructor is still created (without running a constructor).
        private static object NewInstance(Type type) =>
            type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);

        // ---- Unity's field rules ----

        // Serialized fields of the type, base class first. Fields of the engine's own Object classes are not data.
        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (typeof(Object).IsAssignableFrom(t) && t.Assembly == typeof(JsonUtility).Assembly)
                    break;
                chain.Insert(0, t);
            }

            foreach (Type t in chain)
            {
                FieldInfo[] fields = t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                                 BindingFlags.DeclaredOnly);
                foreach (FieldInfo field in fields)
                {
                    if (field.IsInitOnly || field.IsLiteral || field.IsDefined(typeof(NonSerializedAttribute), false))
                        continue;
                    if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null)
                        continue;
                    if (!IsSerializableType(field.FieldType))
                        continue;
                    yield return field;
                }
            }
        }

        private static bool IsSerializableType(Type type)
        {
            if (type == typeof(string) || type.IsEnum || IsPlainValue(type))
                return true;
            if (typeof(Object).IsAssignableFrom(type))
                return true;
            if (IsListType(type))
            {
                Type element = ElementType(type);
                return !IsListType(element) && IsSerializableType(element);
            }
            return IsNestedObject(type);
        }

        private static bool IsNestedObject(Type type) =>
            !type.IsPrimitive && !type.IsEnum && type != typeof(string) && !type.IsAbstract && !type.IsInterface &&
            !type.IsGenericTypeDefinition && !typeof(Object).IsAssignableFrom(type) && !IsListType(type) &&
            !typeof(Delegate).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute), false) &&
            !IsSystemType(type);

        // .NET's own collections and classes (Dictionary, HashSet, ...) are not serialized.
        private static bool IsSystemType(Type type) =>
            type.Namespace != null && (type.Namespace == "System" || type.Namespace.StartsWith("System."));

        private static bool IsPlainValue(Type type) => type.IsPrimitive || type == typeof(decimal);

        private static bool IsListType(Type type) =>
            type.IsArray && type.GetArrayRank() == 1 ||
            type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);

        private static Type ElementType(Type type) => type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
    }
}
