using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine and with the game's statics at their first values.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(1);
        foreach (var type in typeof(Door).Assembly.GetTypes())
        {
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    field.SetValue(null, typeof(IList).IsAssignableFrom(field.FieldType) ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
        }
    }

    /// <summary>
    /// Sets a serialized field, as the Inspector does.
    /// </summary>
    protected static T Set<T>(T target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        return target;
    }
}
