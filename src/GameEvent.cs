/*
 * Event asset that keeps a list of registered EventListeners and calls each of them, newest first,
 * when Raise is called.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Game Event", menuName = "Event")]
public class GameEvent : ScriptableObject
{
    private readonly List<EventListener> eventListeners = new List<EventListener>();

    public void Raise()
    {

        // Walking backward lets a listener deregister itself during Raise without the one before
        // it being skipped.
        for (var i = eventListeners.Count - 1; i >= 0; i--)
            eventListeners[i].OnEventRaised(this);
    }

    public void Register(EventListener listener)
    {
        eventListeners.Add(listener);
    }

    public void DeRegister(EventListener listener)
    {
        eventListeners.Remove(listener);
    }
}
