/*
 * Steers a zombie's Rigidbody2D, first straight at its Window's ZombieTarget and then along Seeker
 * paths toward the nearest living person. FixedUpdate picks the mode on each step. Path requests
 * answer later through OnPathComplete, and awatingForResult stops FixedUpdate from asking again
 * until then. Freeze ends all steering but leaves the last velocity set on the body unchanged.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using Pathfinding;
using System.Linq;
using System;

public class ZombieMove : MonoBehaviour
{
    /// <summary>
    /// Start replaces this with a random value between SpeedMin and SpeedMax, so the inspector
    /// value only holds until then.
    /// </summary>
    public float Speed=2f;
        public float SpeedMin = .8f;
        public float SpeedMax = 1.3f;
        /// <summary>
        /// A waypoint counts as reached once the zombie is closer than this distance to it.
        /// </summary>
        public float nextWaypointDistance = 3f;
        public Transform target;
        Seeker seeker;
        public Path path;
        int currentWaypoint;
        public bool isInsideHouse;

        public Window Window;
        Person Person;
        public Person[] People;

        public Transform ClosestPerson
        {
            get
            {
                // Looks up the PeopleManager and copies its list again on every read.
                People = FindObjectOfType<PeopleManager>().PeopleList.ToArray();
                if (People.Length == 0)
                {
                    return null;
                }
                // Dead people sort as infinitely far, so if everyone is dead, the first person in
                // the list is returned anyway.
                return People.OrderBy(n => n.IsAlive ? Vector2.Distance(transform.position, n.transform.position) : float.PositiveInfinity).First().transform;
            }
        }
        Rigidbody2D rb;

        public void Start()
        {     
            Speed = Random.Range(SpeedMin,SpeedMax);
            seeker = GetComponent<Seeker>();
            People = FindObjectOfType<PeopleManager>().PeopleList.ToArray();
           
            rb= GetComponent<Rigidbody2D>();
        }

        bool awatingForResult = false;

        public void OnPathComplete(Path p)
        {
            // A failed path leaves path unchanged; either answer ends the wait, so a new path can be asked.
            awatingForResult = false;
            if (!p.error)
            {
                path = p;
                currentWaypoint = 0;
            }
        }

        bool isFrozen= false;

        public void Freeze(){
            isFrozen= true;
        }

        public GraphMask mask;
        void GetNewPath()
        {
            target = ClosestPerson;
            if (target == null)
            {
                
                return;
            }

            awatingForResult = true;
            // this.mask is handed to the Seeker along with the request; the answer arrives in
            // OnPathComplete.
            seeker.StartPath(transform.position, target.position, OnPathComplete, this.mask);
        }

        public void MoveToWindow(){
            Vector3 difference = Window.ZombieTarget.position - transform.position; 
            float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(rotationZ, Vector3.forward);   
            
            rb.velocity= transform.right * Speed;
            // Within 0.2 units, the window is dropped, so the next FixedUpdate steps follow paths
            // instead.
            if((Vector2.Distance(transform.position, Window.ZombieTarget.position)<0.2f )){
                Window = null;
                GetNewPath();
            }
        }
        public void FixedUpdate()
        {    if(isFrozen)
                  return;
                      // A set Window takes priority over any path.
                      if(Window){
                MoveToWindow();
           }
            else if (path == null)
            {
               
                if (awatingForResult)
                    return;
                GetNewPath();
                return;
            }
            else if (currentWaypoint >= path.vectorPath.Count)
            {
                // At the end of a path, velocity is not set here, so the zombie keeps its last
                // velocity until a new path arrives.
                if (awatingForResult)
                    return;
                GetNewPath();
            }
            else
            {

                
                // Normalizing before scaling keeps the speed at Speed whatever the distance to the
                // waypoint.
                Vector3 dir = (path.vectorPath[currentWaypoint] - transform.position).normalized;
                float rotationZ = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
               
                transform.rotation = Quaternion.AngleAxis(rotationZ, Vector3.forward);   
                dir *= Speed;
          
                rb.velocity = dir;

                // Advances at most one waypoint per physics step.
                if (Vector3.Distance(transform.position, path.vectorPath[currentWaypoint]) < nextWaypointDistance)
                    currentWaypoint++;
                return;
          
            }

        }

        void OnTriggerEnter2D(Collider2D collision) {        
                
                if(collision.tag.Equals("House")){
                    isInsideHouse = true;
                     // Entering the house requests a new path at once, even while another request
                     // is still pending.
                     GetNewPath();
                }

                if(collision.tag.Equals("Player")){
                    
                     // Touching a "Player" trigger removes the zombie.
                     Destroy(gameObject);
                     
                }
        }


}
