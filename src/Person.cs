/*
 * Holds one party member's runtime state: its data asset, its slot, HP and whether it is alive.
 * Place keeps a two-way link between person and Slot. Update turns the person toward its lane's
 * HitObject, which FireArm reads as Target. Touching a zombie kills the person, kills the zombie
 * and frees the slot.
 */
using UnityEngine;

public class Person : MonoBehaviour
{
    private PersonData _data;
    public PersonData data
    {
        get
        {
            return _data;
        }
        set
        {
            // Needs an Animator in a child; its controller is swapped to the data's before the
            // data is stored.
            var animator = GetComponentInChildren<Animator>();
            animator.runtimeAnimatorController = value.Animator;
            _data = value;
        }
    }
    public Sprite PortraitSprite
    {
        get
        {
            return data.PortraitSprite;
        }
    }
    public Color RepresentationColor
    {
        get
        {
            return data.RepresentationColor;
        }
    }
    public GameObject BulletPrefab
    {
        get
        {
            return data.BulletPrefab;
        }
    }
    public bool IsProtagonist
    {
        get
        {
            return data.IsProtagonist;
        }
    }
    public int MaxHP
    {
        get
        {
            return data.MaxHp;
        }
    }
    public ShootType FireArmMode
    {
        get
        {
            return data.FireArmMode;
        }
    }
    public CircleCollider2D Collider;
    public Slot CurrentSlot;
    public float Firerate;
    public int HP;
    public bool IsAlive;
    public GameObject Target;
    TimeSince TimeSinceLastShoot;
    public SpriteRenderer CircleRenderer;
   
    public void Place(Slot slot)
    {
        // An occupied slot, including the person's own, leaves the person where it is.
        if (slot.PersonOnSlot)
            return;

        transform.position = slot.transform.position;

        // The old slot is cleared before the new one is linked, so it no longer points here.
        if (CurrentSlot)
        {
            CurrentSlot.PersonOnSlot = null;
        }
        CurrentSlot = slot;
        slot.PersonOnSlot = this;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Zombie"))
        {
            collision.GetComponent<ZombieDamage>().PlayDeathAnimation();
            // IsAlive goes false before the notification, so the PeopleManager handler, which
            // ignores living people, removes this one.
            IsAlive = false;
            this.PostNotification("PersonDied", IsProtagonist);
            if(CurrentSlot)
            {
                CurrentSlot.PersonOnSlot = null;
                CurrentSlot = null;
            }
            Destroy(gameObject);
        }
    }

    public void Select()
    {
        Color cColor = CircleRenderer.color;
        cColor.a = 1f;
        CircleRenderer.color = cColor;
    }

    public void UnSelect()
    {
        Color cColor = CircleRenderer.color;
        cColor.a = 0.4f;
        CircleRenderer.color = cColor;
    }

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<SpriteRenderer>().color = RepresentationColor;
        UnSelect();

        IsAlive = true;
        TimeSinceLastShoot = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if(IsAlive)
        {
            // CurrentSlot must be set by Place before the first Update.
            Target = CurrentSlot.Lane.HitObject;
            // Atan2 gives the angle to the target: a target straight above gives 90 degrees,
            // turning the person's right axis toward it.
            if(Target)
            {
                Vector3 difference = Target.transform.position - transform.position;
                float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.AngleAxis(rotationZ, Vector3.forward);
            }
        }
    }
}
