// Stand-in for the Advanced C# Messenger (Unify Community wiki): listeners kept by event name and called by
// Broadcast; a broadcast nobody listens to does nothing.
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);

public static class Messenger
{
    static readonly Dictionary<string, Delegate> s_EventTable = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Callback handler) { Add(eventType, handler); }
    public static void AddListener<T>(string eventType, Callback<T> handler) { Add(eventType, handler); }
    public static void RemoveListener(string eventType, Callback handler) { Remove(eventType, handler); }
    public static void RemoveListener<T>(string eventType, Callback<T> handler) { Remove(eventType, handler); }

    public static void Broadcast(string eventType)
    {
        Callback callback = Find(eventType) as Callback;
        if (callback != null) callback();
    }

    public static void Broadcast<T>(string eventType, T arg1)
    {
        Callback<T> callback = Find(eventType) as Callback<T>;
        if (callback != null) callback(arg1);
    }

    static Delegate Find(string eventType)
    {
        Delegate d;
        s_EventTable.TryGetValue(eventType, out d);
        return d;
    }

    static void Add(string eventType, Delegate handler) { s_EventTable[eventType] = Delegate.Combine(Find(eventType), handler); }

    static void Remove(string eventType, Delegate handler)
    {
        Delegate d = Delegate.Remove(Find(eventType), handler);
        if (d == null) s_EventTable.Remove(eventType);
        else s_EventTable[eventType] = d;
    }
}
