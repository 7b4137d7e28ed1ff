using System;
using System.Reflection;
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
        foreach (Type t in typeof(Data).Assembly.GetTypes())
        {
            if (t.ContainsGenericParameters) continue;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
            t.TypeInitializer?.Invoke(null, null);
        }
    }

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

    protected static T Add<T>(GameObject parent, string name = null) where T : Component
    {
        GameObject go = new GameObject(name ?? typeof(T).Name);
        go.transform.SetParent(parent.transform, false);
        return go.AddComponent<T>();
    }
}
