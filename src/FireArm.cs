/*
 * Fires the owning Person's weapon each frame while that person is alive and has a target, using
 * one of five fire patterns chosen by the mode read at Start. Each pattern waits on the shared
 * timeSinceLastShot, spawns bullets at the shooter transforms with its damage, plays its sound and
 * animation, then resets the timer. Only Heavy keeps a looping clip and a Shooting animator flag,
 * which Update turns off once the target is gone or the person has died.
 */
using UnityEngine;

public class FireArm : MonoBehaviour
{
    ShootType FireMode;
    public GameObject bullet;
    public Person person;
    public Transform[] shooters;
    public AudioClip[] sounds;
    int AkShots;
    int heavyShots;
    GameObject[] shotgunBullets;
    GameObject akBullet;
    /// <summary>
    /// Starts at its default value, so it reads as the full Time.time and the first shot comes once
    /// the game clock passes the weapon's delay.
    /// </summary>
    TimeSince timeSinceLastShot;
    AudioSource audio;
    Animator animator;

    // Start is called before the first frame update
    void Start()
    {

            // Read once here, so a later change to the person's data does not switch the weapon.
            FireMode = person.FireArmMode;
            audio = GetComponent<AudioSource>();
            // Holds one bullet per shooter, so a shotgun may have at most three shooters.
            shotgunBullets = new GameObject[3];
            AkShots = 0;
            heavyShots = 10;
            animator = GetComponentInChildren<Animator>();
        


}

    // Update is called once per frame
    void Update()
    {
        if (person.IsAlive && person.Target)
        {
            switch (FireMode)
            {
                case ShootType.Sniper:
                    SniperShot();
                    break;

                case ShootType.Shotgun:

                    ShotgunShot();
                    break;
                case ShootType.Ak:
                    AKShot();
                    break;

                case ShootType.Heavy:
                    HeavyShot();
                    break;

                case ShootType.Pistol:
                    PistolShot();
                    break;

                default:

                    break;


            }
        }
        else if(FireMode == ShootType.Heavy)
        {
            // Reached for Heavy only when there is no live target, ending the loop begun in
            // HeavyShot.
            animator.SetBool("Shooting", false);
            audio.Stop();
        }
    }


    void SniperShot()
    {
        if(timeSinceLastShot > 3f)
        {
            GameObject bul = Instantiate(this.bullet, shooters[0].position, this.gameObject.transform.rotation);
            // Sniper bullets hit hardest and carry a nonzero Durability, so they pass through
            // zombies.
            bul.GetComponent<Bullet>().DamageAmmount = 70;
            bul.GetComponent<Bullet>().Durability = 50;
            audio.PlayOneShot(sounds[0]);
            animator.SetTrigger("Shoot");
            timeSinceLastShot = 0;
        }
    }

    void ShotgunShot()
    {
        if (timeSinceLastShot > 2.5f)
        {
            for(int i = 0; i < shooters.Length; i ++)
            {
                shotgunBullets[i] = Instantiate(this.bullet, shooters[i].position, this.gameObject.transform.rotation);
                shotgunBullets[i].GetComponent<Bullet>().DamageAmmount = 20;
            }
            audio.PlayOneShot(sounds[1]);
            animator.SetTrigger("Shoot");
            timeSinceLastShot = 0;
        }
    }

    void AKShot()
    {
        // Fires in bursts of seven: the opening shot waits 3 seconds, then six more follow 0.25
        // seconds apart, the last pushing the count past 6 and back to 0.
        if (AkShots == 0)
        {
            if (timeSinceLastShot > 3f)
            {
                Instantiate(this.bullet, shooters[0].position, this.gameObject.transform.rotation);
                audio.PlayOneShot(sounds[2]);
                
                AkShots++;
                timeSinceLastShot = 0;
                animator.SetTrigger("Shoot");
            }
        }
        else
        {
            if (timeSinceLastShot > .25f)
            {
                Instantiate(this.bullet, shooters[0].position, this.gameObject.transform.rotation);
                AkShots++;
                animator.SetTrigger("Shoot");
                if (AkShots > 6)
                {
                    AkShots = 0;
                }
                timeSinceLastShot = 0;
            }
        }
    }

    void HeavyShot()
    {
        if (timeSinceLastShot > .15f)
        {
            GameObject bul = Instantiate(this.bullet, shooters[0].position, this.gameObject.transform.rotation);
            bul.GetComponent<Bullet>().DamageAmmount = 5;
            


            heavyShots ++;

            // The clip is started only when nothing is playing, so shots every 0.15 seconds keep
            // one sound going instead of restarting it.
            if (!audio.isPlaying)
            {
                audio.clip = sounds[3];
                animator.SetBool("Shooting", true);
                audio.Play();
            }
            timeSinceLastShot = 0;
        }

    }

    void PistolShot()
    {
        if (timeSinceLastShot > 1f)
        {
            GameObject bul = Instantiate(this.bullet, shooters[0].position, this.gameObject.transform.rotation);
            bul.GetComponent<Bullet>().DamageAmmount = 25;
            audio.PlayOneShot(sounds[4]);
            animator.SetTrigger("Shoot");
            timeSinceLastShot = 0;
        }
    }
}
