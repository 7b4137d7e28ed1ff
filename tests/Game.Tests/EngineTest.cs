using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// the engine is one global state: tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a fresh install: engine, prefs and the game's static state back to their defaults.
public abstract class EngineTest : IDisposable
{
    protected EngineTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        foreach (var (f, v) in Initial)
        {
            f.SetValue(null, v is Array a ? a.Clone() : v is IList l && v.GetType().IsGenericType ? Activator.CreateInstance(v.GetType(), l) : v);
        }
    }

    // the game's static fields as they stood before any test ran
    static readonly List<(FieldInfo, object)> Initial = typeof(Data).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
        .SelectMany(t =>
        {
            RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
        })
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToList();

    public void Dispose()
    {
        Engine.Reset();
    }

    // a scene object as the scene file holds it: inactive until the host switches it on
    protected static T Make<T>(string name = null) where T : Component
    {
        GameObject go = new GameObject(name ?? typeof(T).Name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    protected static GameObject Off()
    {
        GameObject g = new GameObject();
        g.SetActive(false);
        return g;
    }

    protected static GameObject At(string name, Vector3 p, params Type[] parts)
    {
        GameObject go = new GameObject(name, parts);
        go.transform.position = p;
        return go;
    }

    protected static T Add<T>(GameObject parent, string name = null) where T : Component
    {
        GameObject go = new GameObject(name ?? typeof(T).Name);
        go.transform.SetParent(parent.transform, false);
        return go.AddComponent<T>();
    }
}
