/*
 * Registers this component with every GameEvent in its list while it is enabled, and runs the
 * response of each entry whose event is raised.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class EventListener : MonoBehaviour
{
    public List<EventAndResponse> eventAndResponses = new List<EventAndResponse>();


    void OnEnable()
    {
        if (eventAndResponses.Count >= 1)
        {
            foreach (EventAndResponse item in eventAndResponses)
            {
                // An event listed twice registers this listener twice, so one Raise calls
                // OnEventRaised twice and each of the two matching responses runs twice.
                item.gameEvent.Register(this);
            }
        }
    }

    void OnDisable()
    {
        if (eventAndResponses.Count >= 1)
        {
            foreach (EventAndResponse item in eventAndResponses)
            {
                item.gameEvent.DeRegister(this);
            }
        }
    }

    [ContextMenu("Raise Events")]
    public void OnEventRaised(GameEvent passedEvent)
    {
        var i = eventAndResponses.Count - 1;
        while (i >=0)
        {
            if (passedEvent == eventAndResponses[i].gameEvent)
            {
                eventAndResponses[i].EventRaised();
            }

            i--;
        }
    }
}
