using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds a scene's objects the way their inspectors would: one GameObject per listed component,
/// then one rule for every empty field: a game type gets the scene's object of that type, a
/// Camera the scene's camera, any other object a new blank child (an array as many as the table
/// says). The table holds what the rule can't guess: sizes, values, and parts with their own shape.
/// </summary>
public class Wiring
{
    public delegate object Maker(Wiring w, Component owner, int index);

    readonly Dictionary<Type, Component> scene = new Dictionary<Type, Component>();
    readonly Dictionary<string, Maker> makers;
    readonly Dictionary<string, int> sizes;
    public Camera camera;

    public Wiring(Dictionary<string, Maker> makers, Dictionary<string, int> sizes)
    {
        this.makers = makers;
        this.sizes = sizes;
    }

    public T Get<T>() where T : Component { return (T)scene[typeof(T)]; }

    /// <summary>A scene object: its own GameObject, with a Panel child and Open/Close clips for panels.</summary>
    public T Add<T>(bool panel = false, bool open = false) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        if (panel) new GameObject("Panel").transform.SetParent(go.transform, false);
        var c = go.AddComponent<T>();
        scene[typeof(T)] = c;
        if (panel) Clips(go.AddComponent<Animation>(), open);
        return c;
    }

    public Camera AddCamera()
    {
        var go = new GameObject("Main Camera") { tag = "MainCamera" };
        camera = go.AddComponent<Camera>();
        return camera;
    }

    /// <summary>Open leaves the panel (its first child, else itself) at full size with its pivot
    /// up and on screen; Close shrinks it, drops the pivot and moves it off screen.</summary>
    public static void Clips(Animation a, bool open)
    {
        a.AddClip("Open", t => Show(t, true));
        a.AddClip("Close", t => Show(t, false));
        Show(a.transform, open);
    }

    static void Show(Transform t, bool open)
    {
        var target = (RectTransform)(t.childCount > 0 ? t.GetChild(0) : t);
        target.localScale = open ? Vector3.one : Vector3.zero;
        target.pivot = open ? new Vector2(1, 1) : new Vector2(0, 0);
        ((RectTransform)t).offsetMin = new Vector2(0, open ? 0 : 2000);
    }

    public static bool IsOpen(Transform t)
    {
        var target = t.childCount > 0 ? t.GetChild(0) : t;
        return t.gameObject.activeInHierarchy && target.localScale.y >= 0.5f;
    }

    /// <summary>A blank child object; it carries an Animation, as UI parts often do.</summary>
    public static GameObject Child(Component owner, string name, bool active = true)
    {
        return Child(owner.transform, name, active);
    }

    public static GameObject Child(Transform parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.AddComponent<Animation>();
        if (!active) go.SetActive(false);
        return go;
    }

    public static T Child<T>(Transform parent, string name, bool active = true) where T : Component
    {
        var go = Child(parent, name, active);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>Wires every scene object, and what the wiring makes, in order.</summary>
    public void WireAll()
    {
        foreach (var c in scene.Values.ToList()) Wire(c);
    }

    public void Wire(Component c)
    {
        foreach (var f in Fields(c.GetType()))
        {
            var key = c.GetType().Name + "." + f.Name;
            if (makers.TryGetValue(key, out var make))
            {
                var made = make(this, c, 0);
                if (made != null) f.SetValue(c, made);
                continue;
            }
            var value = f.GetValue(c);
            if (f.FieldType.IsArray)
            {
                if (value != null && ((Array)value).Length > 0) continue;
                var element = f.FieldType.GetElementType();
                sizes.TryGetValue(key, out int n);
                var array = Array.CreateInstance(element, n);
                for (int i = 0; i < n && !element.IsValueType; i++) array.SetValue(makers.TryGetValue(key + "[]", out var each) ? each(this, c, i) : Make(element, c, f.Name + i), i);
                f.SetValue(c, array);
            }
            else if (value is IList list && list.Count == 0 && sizes.TryGetValue(key, out int count))
            {
                var element = f.FieldType.GetGenericArguments()[0];
                for (int i = 0; i < count; i++) list.Add(Activator.CreateInstance(element));
            }
            else if (value == null || (value is UnityEngine.Object o && !o))
            {
                f.SetValue(c, Make(f.FieldType, c, f.Name));
            }
        }
    }

    static IEnumerable<FieldInfo> Fields(Type type)
    {
        for (var t = type; t != null && t.Assembly == typeof(PlayerCar).Assembly && t.Namespace != "UnityEngine"; t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if ((f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) && !f.IsInitOnly)
                    yield return f;
    }

    object Make(Type type, Component owner, string name)
    {
        if (type == typeof(Camera)) return camera;
        if (typeof(MonoBehaviour).IsAssignableFrom(type) && type.Namespace != "UnityEngine.UI")
            return scene.TryGetValue(type, out var found) ? found : null;
        if (type == typeof(GameObject)) return Child(owner, name);
        if (type == typeof(Animation))
        {
            var a = Child(owner, name).GetComponent<Animation>();
            Clips(a, false);
            return a;
        }
        if (type == typeof(Rigidbody) || type == typeof(BoxCollider))
            return owner.GetComponent(type) ?? owner.gameObject.AddComponent(type);
        if (typeof(Transform).IsAssignableFrom(type)) return Child(owner, name).transform;
        if (typeof(Component).IsAssignableFrom(type))
        {
            var go = Child(owner, name);
            return go.GetComponent(type) ?? go.AddComponent(type);
        }
        if (typeof(Texture).IsAssignableFrom(type)) return new Texture2D(64, 64) { name = name };
        if (type == typeof(Material)) return new Material(Shader.Find("Standard")) { name = name };
        if (type == typeof(Sprite)) return new Sprite { name = name };
        if (type == typeof(AudioClip)) return new AudioClip { name = name };
        return null;
    }
}
