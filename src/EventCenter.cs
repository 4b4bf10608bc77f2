/*
 * Keeps one combined delegate per EventType, so several listeners can share an event and all run
 * on one Broadcast.
 */
using System;
using System.Collections.Generic;

public enum EventType
{
    Victory,
    Task,
}

/// <summary>
/// 事件中心：按事件类型登记和广播监听函数
/// </summary>
public class EventCenter
{
    private static Dictionary<EventType, Delegate> m_EventTable = new Dictionary<EventType, Delegate>();

    public static void AddListener<T, X>(EventType eventType, Action<T, X> callBack)
    {
        m_EventTable.TryGetValue(eventType, out Delegate d);
        // Combining with a missing entry (null) just stores callBack, so the first listener needs
        // no special case.
        m_EventTable[eventType] = Delegate.Combine(d, callBack);
    }

    public static void RemoveListener<T, X>(EventType eventType, Action<T, X> callBack)
    {
        if (m_EventTable.TryGetValue(eventType, out Delegate d))
        {
            // Removing the last listener leaves null in the table, which Broadcast then skips.
            m_EventTable[eventType] = Delegate.Remove(d, callBack);
        }
    }

    public static void Broadcast<T, X>(EventType eventType, T arg1, X arg2)
    {
        // If the stored delegate is not an Action<T, X>, the broadcast is silently dropped.
        if (m_EventTable.TryGetValue(eventType, out Delegate d) && d is Action<T, X> callBack)
        {
            callBack(arg1, arg2);
        }
    }
}
