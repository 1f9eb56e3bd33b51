// STAND-IN for the ExtDebug helper, a BoxCast that also draws the box for debugging: here it only
// forwards to Physics2D.BoxCast.
using UnityEngine;

public static class ExtDebug
{
    public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int mask) =>
        Physics2D.BoxCast(origin, size, angle, direction, distance, mask);
}
