/*
 * Window whose HUD sprite shows its current hit points. At zero HP it breaks and its collider
 * object is disabled. Once TimeSinceDestroied passes 1, Update restores the collider and full HP.
 */
using UnityEngine;

public class Window : MonoBehaviour
{
    public Transform ZombieTarget;
    public int HP;
    public int MaxHp;
    public bool IsDead;
    public  PeopleManager PM;
    public GameObject WindowColliderObject;
    TimeSince TimeSinceDestroied;
    public Sprite[] Sprites;
    public SpriteRenderer HUDSprite;

    public void TakeDamage(int damageAmount){
        HP -= damageAmount;

        // HP can fall below zero; Sprites[0] is shown for any such value.
        if(HP <=0){
            HUDSprite.sprite=Sprites[0];
            TimeSinceDestroied=0;
            WindowColliderObject.SetActive(false);
            IsDead = true;
            
        }else{
            // Sprites is indexed by HP, so it needs MaxHp + 1 entries: with MaxHp 3, Sprites[0]
            // through Sprites[3].
            HUDSprite.sprite=Sprites[HP];
        }


    }

    // Start is called before the first frame update
    public void Start()
    {
        PM = FindObjectOfType<PeopleManager>();
        HP = MaxHp;
        HUDSprite.sprite=Sprites[HP];
    }

    private void Update() {
        if(IsDead){
            
            if(TimeSinceDestroied > 1){
                TimeSinceDestroied=0;
                   
                IsDead = false;
                 WindowColliderObject.SetActive(true);
                HP = MaxHp;
                HUDSprite.sprite=Sprites[HP];
            }
        }else{
            return;
        }
        
    }
}
