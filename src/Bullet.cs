/*
 * Projectile that flies along its right axis at Speed, damages each zombie trigger it enters, and
 * is destroyed when it leaves camera view.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float DamageAmmount;
    public int Durability;
    public float Speed;
    public GameObject DamagePrefab;

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Zombie")
        {
            Instantiate(DamagePrefab, transform.position, transform.rotation);
            other.GetComponent<ZombieDamage>().TakeDamage(DamageAmmount);
            // Only a zero Durability ends the bullet on a hit; any other value lets it pass
            // through and strike further zombies.
            if (Durability == 0)
            {
                Destroy(gameObject);
            }
            
        }
    }
    
    void Start()
    {

        GetComponent<Rigidbody2D>().velocity = transform.right * Speed;
    }

}
