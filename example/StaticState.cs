using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

/// <summary>A new process starts with the game's static fields at their initial values; this puts them back, so one
/// process (a test run) can start the game again as a device would. The values are taken before the game first runs.</summary>
public static class StaticState
{
    static Dictionary<FieldInfo, object> initial;

    public static void Reset(Assembly assembly)
    {
        if (initial == null)
        {
            initial = new Dictionary<FieldInfo, object>();
            foreach (Type t in assembly.GetTypes())
                if (!t.ContainsGenericParameters)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly) initial[f] = Copy(f.GetValue(null));
        }
        foreach (var pair in initial) pair.Key.SetValue(null, Copy(pair.Value));
    }

    static object Copy(object value)
    {
        if (value is Array a) return a.Clone();
        if (value is IList list && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), list);
        return value;
    }
}
