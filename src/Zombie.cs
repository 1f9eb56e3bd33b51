/*
 * Zombie that heads straight for its lane's window and damages it on a timer while inside its
 * "Janela" trigger. Once it reaches the window's ZombieTarget, it chases the nearest living person
 * instead. Start takes the window from the lane whose collider contains the spawn point, and
 * entering a "Lane" trigger replaces that window. Damage that brings HP to 0 or below destroys the
 * zombie.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Zombie : MonoBehaviour
{
    public float HP;
    public float AttackTime = 2;
    public int AttackDamage = 2;
    public Window TargetWindow;
    public Person TargetPerson;
    public Rigidbody2D rb;
    /// <summary>
    /// Copied once in Start, so people added to the PeopleManager later are never targeted.
    /// </summary>
    public Person[] PeopleList;

    public float Speed;
    TimeSince TimeSinceLastAttack;

    private bool outsideWindow = false;
    public void TakeDamage(float damageAmount){
        HP -= damageAmount;
        if(HP <= 0){
            Destroy(gameObject);
        }
    }
    void OnTriggerEnter2D(Collider2D collision) {

        if(collision.tag.Equals("Janela")){
            outsideWindow = true;
             // Resetting the timer on entry makes the first hit land AttackTime after contact.
             TimeSinceLastAttack=0;
        }
        if(collision.tag.Equals("Lane")){
            // The lane's window is held in its Lane component, as in Start.
            TargetWindow = collision.GetComponent<Lane>().JanelaDaLinha;
        }
    }

    void OnTriggerExit2D(Collider2D other) {
        
        if(other.tag.Equals("Janela")){
            outsideWindow = false;
             TimeSinceLastAttack=0;
        }
    }
    void Start()
    {
       rb = GetComponent<Rigidbody2D>();
       PeopleList = FindObjectOfType<PeopleManager>().PeopleList.ToArray();
       //Get windows
       var lanes = GameObject.FindGameObjectWithTag("LaneHolder").GetComponentsInChildren<Lane>();
       foreach(Lane l in lanes){
           // Only the first lane containing the spawn point is used. If none does, TargetWindow
           // stays null and Update goes straight to the person branch, where an unset TargetPerson
           // only logs a warning.
           if(l.GetComponent<Collider2D>().OverlapPoint(transform.position)){
               this.TargetWindow = l.JanelaDaLinha;
               break;
           }
       }
    }



    // Update is called once per frame
    void Update()
    {
       if(TargetWindow){
            Vector3 difference = TargetWindow.ZombieTarget.position - transform.position; 
            // Atan2 gives the heading in degrees; a difference of (0, 1) yields 90, so the zombie
            // faces up and the velocity below follows transform.right.
            float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(rotationZ, Vector3.forward);   
            rb.velocity = transform.right * Speed;
            
            
            // Within 0.2 units of ZombieTarget, the zombie drops the window and scans for the
            // closest person. Destroyed and dead entries are skipped, so if nobody is alive,
            // TargetPerson becomes null.
            if((Vector2.Distance(transform.position, this.TargetWindow.ZombieTarget.position)<0.2f )){
                TargetWindow = null;
                // definindo o alvo mais proximo
                 Person targetPerson = null;
                float smallest = float.PositiveInfinity;
                 for(int i =0; i< PeopleList.Length; i++){
                   
                   if(PeopleList[i] && PeopleList[i].IsAlive){
                        float currentDistance =Vector2.Distance(transform.position, PeopleList[i].transform.position);
                        if(currentDistance <smallest ){
                            smallest = currentDistance;
                            targetPerson = PeopleList[i];
                        }
                    }
                }
                this.TargetPerson = targetPerson;
                // Returning here skips the attack check, which would otherwise read the now-null
                // TargetWindow.
                return;
            }
            // Hits at most once per AttackTime while inside the window trigger;
            // TimeSinceLastAttack restarts after each hit.
            if(outsideWindow && TimeSinceLastAttack > AttackTime){
                
                TargetWindow.TakeDamage(AttackDamage);
                    TimeSinceLastAttack=0;
            }
        }else{
            if(TargetPerson)
            {
                Vector3 difference = TargetPerson.transform.position - transform.position; 
                float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.AngleAxis(rotationZ, Vector3.forward);   
                rb.velocity = transform.right * Speed;
            }else{
                // Logs on every frame for as long as the zombie has neither a window nor a person
                // to follow.
                Debug.Log("WARNING!");
            } 
            
        }
        
    }
}
