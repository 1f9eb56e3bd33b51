// STAND-IN for the A* Pathfinding package's Seeker: there is no navigation graph here, so a path is
// the straight line from start to end, handed to the callback on a later frame.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public struct GraphMask { }

    public class Path
    {
        public bool error;
        public List<Vector3> vectorPath;
    }

    public class Seeker : MonoBehaviour
    {
        Path pending;
        OnPathDelegate callback;
        int askedAt;

        public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback, GraphMask graphMask)
        {
            pending = new Path { vectorPath = new List<Vector3> { start, end } };
            this.callback = callback;
            askedAt = Engine.frameCount;
            return pending;
        }

        void Update()
        {
            if (pending == null || Engine.frameCount <= askedAt) return;
            var done = pending;
            pending = null;
            callback(done);
        }
    }
}
