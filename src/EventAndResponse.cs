using System;
using UnityEngine.Events;

/// <summary>
/// Pairs a GameEvent with the response an EventListener runs when that event is raised.
/// </summary>
[Serializable]
public class EventAndResponse
{
    public GameEvent gameEvent;
    public UnityEvent response;

    public void EventRaised()
    {
        response.Invoke();
    }
}
