// Stand-in for Unity's Instantiate copying (engine stand-in: copies a hierarchy and its components' serialized fields, pointing inner references at the copies).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly stubAssembly = typeof(Object).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, bool hasPose, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy;
            Engine.suspend++;
            try
            {
                copy = CopyObject(source, map, pairs);
                copy.name = source.name + "(Clone)";
                foreach (var pair in pairs) CopyFields(pair.Key, pair.Value, map);

                Transform from = source.transform, to = copy.transform;
                if (parent != null) to.SetParent(parent, false);
                if (hasPose)
                {
                    to.position = position;
                    to.rotation = rotation;
                }
                else if (parent == null || worldPositionStays)
                {
                    to.position = from.position;
                    to.rotation = from.rotation;
                }
            }
            finally
            {
                Engine.suspend--;
            }
            if (Engine.suspend == 0 && copy.activeInHierarchy) Engine.ActivateTree(copy);
            return (Object)map[original];
        }

        static GameObject CopyObject(GameObject source, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            Transform from = source.transform;
            var copy = new GameObject(from.GetType(), source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.m_activeSelf = source.m_activeSelf;
            Transform to = copy.transform;
            to.m_localPosition = from.m_localPosition;
            to.m_localRotation = from.m_localRotation;
            to.m_localScale = from.m_localScale;
            map[source] = copy;
            map[from] = to;
            pairs.Add(new KeyValuePair<Component, Component>(from, to));
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component cc = copy.CreateComponent(c.GetType());
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
            }
            foreach (Transform child in from.children.ToArray())
            {
                if (child.destroyed) continue;
                GameObject childCopy = CopyObject(child.gameObject, map, pairs);
                childCopy.transform.SetParent(to, false);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Behaviour) ((Behaviour)to).m_enabled = ((Behaviour)from).m_enabled;
            foreach (FieldInfo f in FieldsOf(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        // Fields copied for a component or [Serializable] type: all instance fields of stand-in types, serialized
        // fields of game types; the core's own bookkeeping (Object, Component, Behaviour, MonoBehaviour, Transform) is not copied.
        static FieldInfo[] FieldsOf(Type type)
        {
            FieldInfo[] fields;
            if (fieldCache.TryGetValue(type, out fields)) return fields;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform)) break;
                bool stub = t.Assembly == stubAssembly;
                foreach (FieldInfo f in t.GetFields(InstanceFields))
                {
                    if (f.IsLiteral) continue;
                    if (!stub && (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType))) continue;
                    if (!stub && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    list.Add(f);
                }
            }
            fields = list.ToArray();
            fieldCache[type] = fields;
            return fields;
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            // A null stays null in the copy; Unity's serializer gives a clone an empty array or
            // list, or a new instance of a [Serializable] class, in place of null.
            if (value == null) return null;
            object mapped;
            if (value is Object)
                return map.TryGetValue(value, out mapped) ? mapped : value;
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string) return value;
            if (map.TryGetValue(value, out mapped)) return mapped;

            Delegate del = value as Delegate;
            if (del != null)
            {
                if (del.Target is Object && map.TryGetValue(del.Target, out mapped) && del.GetInvocationList().Length == 1)
                    return Delegate.CreateDelegate(type, mapped, del.Method);
                return value;
            }

            Array array = value as Array;
            if (array != null)
            {
                Array arrayCopy = Array.CreateInstance(type.GetElementType(), array.Length);
                map[value] = arrayCopy;
                for (int i = 0; i < array.Length; i++) arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
                return arrayCopy;
            }

            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList listCopy = (IList)Activator.CreateInstance(type);
                map[value] = listCopy;
                foreach (object item in (IList)value) listCopy.Add(CopyValue(item, map));
                return listCopy;
            }

            // [Serializable] plain classes and structs of the game or the stand-in are deep-copied; anything else is shared.
            if (!type.IsDefined(typeof(SerializableAttribute), false) || type.Namespace != null && type.Namespace.StartsWith("System")) return value;
            object copy = type.IsValueType || type.GetConstructor(Type.EmptyTypes) == null
                ? RuntimeHelpers.GetUninitializedObject(type)
                : Activator.CreateInstance(type);
            // An object reached twice is copied once and stays shared in the copy; Unity stores
            // [Serializable] class fields inline, so its clone gets separate copies.
            if (!type.IsValueType) map[value] = copy;
            foreach (FieldInfo f in FieldsOf(type)) f.SetValue(copy, CopyValue(f.GetValue(value), map));
            return copy;
        }
    }
}
