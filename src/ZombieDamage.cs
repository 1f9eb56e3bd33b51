using System;
using TMPro;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Attack and health half of the pathfinding zombie; ZombieMove handles movement.
/// </summary>
public class ZombieDamage : MonoBehaviour
{
    public float HP;
    public float AttackTime = 2;
    public int AttackDamage = 2;
    public Window TargetWindow;
    public Animator animator;
    public ZombieMove move;
    public WaveManager creator;

    TimeSince TimeSinceLastAttack;

    private bool outsideWindow = false;
    void Update()
    {

        // At most one hit per AttackTime seconds while touching a window trigger.
        // A dying zombie (HP 0) no longer hits.
        if (HP > 0 && outsideWindow && TimeSinceLastAttack > AttackTime){
            if(TargetWindow){
                TargetWindow.TakeDamage(AttackDamage);
            }
          
            TimeSinceLastAttack=0;
        }

        
    }

    public void TakeDamage(float damageAmount){
        // Several bullets can hit in one step, or during the death animation; a zombie already
        // killed is counted dead only once.
        if(HP <= 0) return;
        HP -= damageAmount;
        if(HP <= 0){
            creator.DeathNotification();
            Destroy(gameObject);
        }
    }
    void OnTriggerEnter2D(Collider2D collision) {

        if(collision.tag.Equals("Janela")){
            // The Window sits on the trigger's parent, so the trigger can be a child object.
            TargetWindow = collision.GetComponentInParent<Window>();
            outsideWindow = true;
             TimeSinceLastAttack=0;
        }
    }

    void OnTriggerExit2D(Collider2D other) {
        
        if(other.tag.Equals("Janela")){
             TargetWindow = null;
            outsideWindow = false;
             TimeSinceLastAttack=0;
        }
    }

    /// <summary>
    /// Notifies and freezes immediately, then removes the body two seconds later so the "Kill"
    /// animation can play. A zombie already killed is counted dead only once.
    /// </summary>
    internal void PlayDeathAnimation()
    {
        if(HP <= 0) return;
        HP = 0;
        creator.DeathNotification();
        move.Freeze();
        animator.SetTrigger("Kill");
        Invoke("DestroySelf", 2);
    }
    void DestroySelf(){
        Destroy(gameObject);
    }
}
