using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds blank placeholder prefabs wired as the game's prefabs would be: the main component on a root object,
/// and for each of its serialized fields that is still empty, a child object named after the field carrying
/// that component (wired the same way), a blank clip or material, or a reference back to an owner of that type.
/// Touchable children get a collider and a visible size, laid out side by side so that they can be told apart.
/// </summary>
public static class PrefabBuilder
{
    public const float ITEM_SIZE = 60f;
    private const int MAX_DEPTH = 3;
    private const int COLUMNS = 11;

    /// <summary>
    /// The next free place of the prefab being built: a grid along the bottom of the screen, so that the
    /// middle stays free for the scene's items.
    /// </summary>
    private static int s_Slot;

    /// <summary>
    /// Parts an area adds, by path, to a prefab another area registers; run after its configure.
    /// </summary>
    public static readonly Dictionary<string, Action<GameObject>> Extras = new Dictionary<string, Action<GameObject>>();

    /// <summary>
    /// Registers a prefab of one component type under a resource path; configure adjusts it after wiring.
    /// </summary>
    public static void Register<T>(string path, Action<T> configure = null) where T : Component
    {
        Register(typeof(T), path, c => { if (configure != null) configure((T)c); });
    }

    public static void Register(Type type, string path, Action<Component> configure = null)
    {
        string name = path.Substring(path.LastIndexOf('/') + 1);
        Resources.Register(path, () =>
        {
            s_Slot = 0;
            Component main = Build(type, name, null);
            if (configure != null)
            {
                configure(main);
            }
            Action<GameObject> extra;
            if (Extras.TryGetValue(path, out extra))
            {
                extra(main.gameObject);
            }
            return main.gameObject;
        });
    }

    /// <summary>
    /// Creates an object carrying the component, with its empty fields wired.
    /// </summary>
    public static Component Build(Type type, string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent;
            go.transform.localPosition = Vector3.zero;
        }
        Component main = go.AddComponent(type);
        Wire(main, 0);
        return main;
    }

    /// <summary>
    /// Gives an object a collider and a renderer of the given size, so it can be touched and measured.
    /// </summary>
    public static void MakeSolid(GameObject go, float size = ITEM_SIZE)
    {
        if (go.GetComponent<Collider>() == null)
        {
            go.AddComponent<BoxCollider>().size = new Vector3(size, size, 1f);
        }
        if (go.GetComponent<Renderer>() == null)
        {
            go.AddComponent<MeshRenderer>().size = new Vector3(size, size, 1f);
        }
    }

    private static void Wire(Component owner, int depth)
    {
        foreach (FieldInfo field in SerializedFields(owner.GetType()))
        {
            if (field.GetValue(owner) is object current && !(current is IList list && list.Count == 0))
            {
                continue;
            }

            Type fieldType = field.FieldType;
            Type element = fieldType.IsArray ? fieldType.GetElementType()
                : fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>) ? fieldType.GetGenericArguments()[0] : null;
            object value = Make(element ?? fieldType, owner, field.Name, depth);
            if (value == null)
            {
                continue;
            }

            if (fieldType.IsArray)
            {
                Array array = Array.CreateInstance(element, 1);
                array.SetValue(value, 0);
                value = array;
            }
            else if (element != null)
            {
                IList items = (IList)Activator.CreateInstance(fieldType);
                items.Add(value);
                value = items;
            }
            field.SetValue(owner, value);
        }
    }

    private static object Make(Type type, Component owner, string fieldName, int depth)
    {
        string name = fieldName.StartsWith("m_") ? fieldName.Substring(2) : fieldName;

        if (type == typeof(AudioClip) || type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(Material))
        {
            return Resources.Load(name, type);
        }

        if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
        {
            return null;
        }

        // A field typed as one of its owners points back to that owner.
        if (typeof(Component).IsAssignableFrom(type) && type != typeof(Transform))
        {
            for (Transform t = owner.transform; t != null; t = t.parent)
            {
                Component up = t.gameObject.GetComponent(type);
                if (up != null)
                {
                    return up;
                }
            }
        }

        if (depth >= MAX_DEPTH || type.IsAbstract || type == typeof(Component) || type == typeof(MonoBehaviour))
        {
            return null;
        }

        GameObject child = new GameObject(name);
        child.transform.parent = owner.transform;
        child.transform.position = new Vector3((s_Slot % COLUMNS) * ITEM_SIZE * 1.5f - 450f, (s_Slot / COLUMNS) * ITEM_SIZE * 1.5f - 330f, 0f);
        s_Slot++;

        if (type == typeof(GameObject))
        {
            return child;
        }
        if (type == typeof(Transform))
        {
            return child.transform;
        }

        Component component = typeof(Collider).IsAssignableFrom(type) || typeof(Renderer).IsAssignableFrom(type)
            ? child.AddComponent(type == typeof(Collider) ? typeof(BoxCollider) : type == typeof(Renderer) ? typeof(MeshRenderer) : type)
            : child.AddComponent(type);
        if (component is MonoBehaviour)
        {
            MakeSolid(child);
            Wire(component, depth + 1);
        }
        return component;
    }

    private static IEnumerable<FieldInfo> SerializedFields(Type type)
    {
        for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if ((field.IsPublic && field.GetCustomAttribute<NonSerializedAttribute>() == null) || field.GetCustomAttribute<SerializeField>() != null)
                {
                    yield return field;
                }
            }
        }
    }
}
