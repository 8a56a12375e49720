// Stand-in for the Unity engine (UnityEngine): which fields the engine serializes, and their deep copy (used by Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Serialization
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        const int MaxDepth = 10;
        static readonly Dictionary<Type, FieldInfo[]> fieldsByType = new Dictionary<Type, FieldInfo[]>();

        // Public or [SerializeField] instance fields of serializable kinds, base classes included; the engine's
        // own classes serialize all their fields except [NonSerialized] ones.
        internal static FieldInfo[] Fields(Type type)
        {
            if (fieldsByType.TryGetValue(type, out FieldInfo[] cached)) return cached;
            var fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Declared))
                    if (!f.IsLiteral && !f.IsInitOnly && !f.IsNotSerialized && IsSerializable(f.FieldType)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || IsEngineType(t)))
                        fields.Add(f);
            return fieldsByType[type] = fields.ToArray();
        }

        static bool IsEngineType(Type t) => t.Namespace == "UnityEngine" && t.Assembly == typeof(Object).Assembly;

        internal static bool IsSerializable(Type type) =>
            IsSerializableElement(type) || ElementType(type) is Type element && IsSerializableElement(element);

        // The element type of a T[] or List<T>, else null.
        internal static Type ElementType(Type type) =>
            type.IsArray && type.GetArrayRank() == 1 ? type.GetElementType()
            : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;

        static bool IsSerializableElement(Type type) =>
            type.IsPrimitive && type != typeof(IntPtr) && type != typeof(UIntPtr) || type == typeof(string) || type.IsEnum
            || typeof(Object).IsAssignableFrom(type) || IsEngineType(type) && type.IsValueType || IsCustomSerializable(type);

        internal static bool IsCustomSerializable(Type type) =>
            type.IsSerializable && !type.IsAbstract && !type.IsPrimitive && !type.IsEnum && !type.IsArray && !type.ContainsGenericParameters
            && !typeof(Delegate).IsAssignableFrom(type) && !typeof(Object).IsAssignableFrom(type)
            && type != typeof(string) && !(type.Namespace ?? "").StartsWith("System") && !IsEngineType(type);

        internal static object CreateInstance(Type type)
        {
            if (type.IsValueType || type.GetConstructor(Declared, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        // Copies the serialized fields of source into target, remapping object references.
        internal static void CopyFields(object source, object target, Func<Object, Object> remap, int depth = 0)
        {
            foreach (FieldInfo f in Fields(source.GetType()))
                f.SetValue(target, Copy(f.GetValue(source), f.FieldType, remap, depth));
        }

        // A deep copy as the engine's serializer would make it: null strings, lists, arrays and
        // serializable classes come back empty rather than null.
        static object Copy(object value, Type type, Func<Object, Object> remap, int depth)
        {
            if (typeof(Object).IsAssignableFrom(type)) return remap((Object)value);
            if (type == typeof(string)) return value ?? "";
            // Engine classes that are not Object subclasses keep the same instance in the copy
            // here; Unity's Instantiate gives the clone its own copy.
            if (type.IsPrimitive || type.IsEnum || IsEngineType(type) && !type.IsArray) return value;
            if (ElementType(type) is Type element)
            {
                var items = (IList)value ?? Array.CreateInstance(element, 0);
                IList copy = type.IsArray ? Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++)
                {
                    object item = depth < MaxDepth ? Copy(items[i], element, remap, depth + 1) : null;
                    if (type.IsArray) copy[i] = item;
                    else copy.Add(item);
                }
                return copy;
            }
            if (depth >= MaxDepth) return type.IsValueType ? Activator.CreateInstance(type) : null;
            object result = CreateInstance(type);
            if (value != null) CopyFields(value, result, remap, depth + 1);
            return result;
        }
    }
}
