// Stand-in for Unity's asset deserialization: fills a ScriptableObject from a JSON data file by
// field name (public or [SerializeField], not [NonSerialized]); a field of an engine object type
// names a registered prefab.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class AssetReader
    {
        internal static Object Read(Type type, string json, Dictionary<string, Object> assets)
        {
            using var doc = JsonDocument.Parse(json);
            return (Object)Value(type, doc.RootElement, assets);
        }

        static object Value(Type t, JsonElement v, Dictionary<string, Object> assets)
        {
            if (t == typeof(int)) return v.GetInt32();
            if (t == typeof(float)) return v.GetSingle();
            if (t == typeof(bool)) return v.GetBoolean();
            if (t == typeof(string)) return v.GetString();
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt32());
            // Fields of a ScriptableObject type are filled inline from nested JSON here, whereas
            // Unity stores them as references to separate assets.
            if (typeof(Object).IsAssignableFrom(t) && !typeof(ScriptableObject).IsAssignableFrom(t))
                return v.ValueKind == JsonValueKind.String && assets.TryGetValue(v.GetString(), out var asset) ? asset : null;
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type item = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
                foreach (var e in v.EnumerateArray()) list.Add(Value(item, e, assets));
                if (!t.IsArray) return list;
                var array = Array.CreateInstance(item, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            object target = Activator.CreateInstance(t, true);
            for (Type k = t; k != null && k != typeof(object); k = k.BaseType)
                foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute));
                    if (serialized && v.TryGetProperty(f.Name, out var field)) f.SetValue(target, Value(f.FieldType, field, assets));
                }
            return target;
        }
    }
}
