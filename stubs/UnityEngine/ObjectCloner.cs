// Part of the Unity engine stand-in: the copy Instantiate makes, following Unity's serialization rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Copies a GameObject hierarchy as Unity's serialization would: each component is created with its
    /// constructor (field initializers run), then its serialized fields are copied: public instance fields
    /// (not [NonSerialized]) and non-public ones marked [SerializeField], through the class hierarchy.
    /// References to objects inside the copied hierarchy point to their copies; arrays, List&lt;T&gt; and
    /// [Serializable] plain classes are copied deeply.
    /// </summary>
    internal static partial class ObjectCloner
    {
        #region Members
        private const int MAX_DEPTH = 10;
        private static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();
        #endregion Members

        #region Hierarchy
        /// <summary>
        /// Copies the object, its components and its children (a root copy, out of any parent); map gets
        /// every original object with its copy.
        /// </summary>
        internal static GameObject CloneHierarchy(GameObject original, Dictionary<Object, Object> map)
        {
            List<KeyValuePair<Component, Component>> components = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CopyStructure(original, null, map, components);
            foreach (KeyValuePair<Component, Component> pair in components)
            {
                CopyFields(pair.Key, pair.Value, map, 0);
            }
            foreach (KeyValuePair<Component, Component> pair in components)
            {
                pair.Value.OnCloned();
            }
            return copy;
        }

        private static GameObject CopyStructure(GameObject original, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> components)
        {
            GameObject copy = new GameObject(original.name, false);
            copy.m_ActiveSelf = original.m_ActiveSelf;
            copy.m_Layer = original.m_Layer;
            map[original] = copy;
            foreach (Component component in original.m_Components)
            {
                if (component.m_Destroyed)
                {
                    continue;
                }
                Component componentCopy = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.Attach(componentCopy);
                map[component] = componentCopy;
                components.Add(new KeyValuePair<Component, Component>(component, componentCopy));
            }
            if (parent != null)
            {
                copy.transform.m_Parent = parent;
                parent.m_Children.Add(copy.transform);
            }
            foreach (Transform child in original.transform.m_Children)
            {
                CopyStructure(child.gameObject, copy.transform, map, components);
            }
            return copy;
        }
        #endregion Hierarchy

        #region Fields
        /// <summary>
        /// Copies the serialized fields of source into target (same type).
        /// </summary>
        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo field in SerializedFields(source.GetType()))
            {
                field.SetValue(target, CopyValue(field.GetValue(source), map, depth));
            }
        }

        /// <summary>
        /// The fields Unity would serialize, from the class and its bases (the engine's base classes excluded).
        /// </summary>
        private static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> fields;
            if (s_Fields.TryGetValue(type, out fields))
            {
                return fields;
            }
            fields = new List<FieldInfo>();
            for (Type current = type; current != null && current != typeof(object) && current != typeof(Object); current = current.BaseType)
            {
                foreach (FieldInfo field in current.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool marked = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
                    if (marked && !field.IsDefined(typeof(NonSerializedAttribute), false) && !field.IsInitOnly && !field.IsDefined(typeof(CompilerGeneratedAttribute), false) &&
                        field.Name.IndexOf('<') < 0 && IsSerializable(field.FieldType))
                    {
                        fields.Add(field);
                    }
                }
            }
            s_Fields[type] = fields;
            return fields;
        }

        /// <summary>
        /// Types Unity serializes: primitives, enums, strings, engine objects and structs, [Serializable]
        /// plain classes and structs, and one-dimensional arrays and lists of these.
        /// </summary>
        private static bool IsSerializable(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                return type.GetArrayRank() == 1 && !element.IsArray && !IsList(element) && IsSerializable(element);
            }
            if (IsList(type))
            {
                Type element = type.GetGenericArguments()[0];
                return !element.IsArray && !IsList(element) && IsSerializable(element);
            }
            if (type.IsValueType && type.Namespace == "UnityEngine")
            {
                return true;
            }
            bool systemType = type.Namespace != null && type.Namespace.StartsWith("System");
            return type.IsDefined(typeof(SerializableAttribute), false) && !systemType && !type.IsAbstract &&
                   !type.IsGenericType && !typeof(Delegate).IsAssignableFrom(type);
        }

        private static bool IsList(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

        /// <summary>
        /// The copy of one serialized value: engine objects remapped into the copy, collections and plain
        /// classes copied, other values as they are.
        /// </summary>
        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null)
            {
                return null;
            }
            Object engineObject = value as Object;
            if (!ReferenceEquals(engineObject, null))
            {
                Object copy;
                return map.TryGetValue(engineObject, out copy) ? copy : engineObject;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || (type.IsValueType && type.Namespace == "UnityEngine"))
            {
                return value;
            }
            if (depth >= MAX_DEPTH)
            {
                return null;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array arrayCopy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    arrayCopy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                }
                return arrayCopy;
            }
            if (IsList(type))
            {
                IList listCopy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    listCopy.Add(CopyValue(item, map, depth + 1));
                }
                return listCopy;
            }
            object plainCopy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, plainCopy, map, depth + 1);
            return plainCopy;
        }
        #endregion Fields
    }
}
