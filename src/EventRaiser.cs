/*
 * Raises its assigned GameEvent on RaiseEvent; when no event is set, it only logs the GameObject's
 * name.
 */
using UnityEngine;

public class EventRaiser : MonoBehaviour
{
    public GameEvent eventToRaise;

    public void RaiseEvent()
    {
        if (eventToRaise == null)
        {
            Debug.Log("Event was not set for Event Raiser on GameObject named:" + gameObject.name);
            return;
        }

        eventToRaise.Raise();
    }
}
