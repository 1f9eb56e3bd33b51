/*
 * Stores a start time so it reads as seconds elapsed: assigning 0 at Time.time 10 reads 2.5 at
 * 12.5.
 */
using UnityEngine;

public struct TimeSince
{
    private float time;

    public static implicit operator float(TimeSince ts)
    {
        return Time.time - ts.time;
    }

    public static implicit operator TimeSince(float ts)
    {
        return new TimeSince { time = Time.time - ts };
    }
}
