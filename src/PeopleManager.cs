/*
 * Spawns the party from an inventory into random free slots, keeps the list of living people and
 * handles selection. Number keys select by list position, and mouse clicks either select the
 * person on a slot or move the selected person to an empty one. When a Person reports its death,
 * it is dropped from the list, and a protagonist death is rebroadcast as ProtagonistDied for
 * GameManager.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PeopleManager : MonoBehaviour
{
    public PeopleInventory CurrentInventory;
    public Person PersonPrefab;
    public List<Person> PeopleList;
    public GameObject PersonHolder;
    private Person _selected;
    /// <summary>
    /// Setting dims the previous selection and highlights the new one; null clears it.
    /// </summary>
    public Person Selected
    {
        get
        {
            return _selected;
        }
        set
        {
            if(_selected)
            {
                _selected.UnSelect();
            }
            _selected = value;
            if(_selected)
            {
                _selected.Select();
            }
        }
    }
    public ProtraitHudManager portraitManager;
    public Slot[] Slots;
    public GameObject SlotsHolder;
    public List<Person> toDeletePeople;

    void SelectFromIndex(int i)
    {
        // Ignores keys past the end of the list and dead people.
        if(PeopleList.Count > i && PeopleList[i].IsAlive )
        {
            Selected = PeopleList[i];
        }
    }

    private void Awake()
    {
        Slots = SlotsHolder.GetComponentsInChildren<Slot>();
        SpawnPeople();
        // Rebuilt from PersonHolder's children rather than from SpawnPerson's returns, so list
        // order follows the hierarchy.
        PeopleList = PersonHolder.GetComponentsInChildren<Person>().ToList();
    }

    void SpawnPeople()
    {
        SpawnPerson(CurrentInventory.Protagonist);
        foreach (PersonData personData in CurrentInventory.People)
        {
            SpawnPerson(personData);
        }
    }

    Person SpawnPerson(PersonData personData)
    {
        Person person = Instantiate(personData.PersonPrefab, PersonHolder.transform).GetComponent<Person>();
        person.data = personData;
        Slot randomSlot = Slots[Random.Range(0, Slots.Length)];
        // Rerolls until the slot is empty, so a free slot must exist or the loop never ends.
        while (randomSlot.PersonOnSlot)
        {
            randomSlot = Slots[Random.Range(0, Slots.Length)];
        }
        person.Place(randomSlot);
        return person;
    }


    public void AddToParty(PersonData person)
    {
        PeopleList.Add(SpawnPerson(person));
        portraitManager.Reset();
    }

    void ReadInput()
    {
        // Keys 1 to 9 map to list positions 0 to 8.
        if (Input.GetKeyDown(KeyCode.Alpha1))
            SelectFromIndex(0);
        if (Input.GetKeyDown(KeyCode.Alpha2))
            SelectFromIndex(1);
        if (Input.GetKeyDown(KeyCode.Alpha3))
            SelectFromIndex(2);
        if (Input.GetKeyDown(KeyCode.Alpha4))
            SelectFromIndex(3);
        if (Input.GetKeyDown(KeyCode.Alpha5))
            SelectFromIndex(4);
        if (Input.GetKeyDown(KeyCode.Alpha6))
            SelectFromIndex(5);
        if (Input.GetKeyDown(KeyCode.Alpha7))
            SelectFromIndex(6);
        if (Input.GetKeyDown(KeyCode.Alpha8))
            SelectFromIndex(7);
        if (Input.GetKeyDown(KeyCode.Alpha9))
            SelectFromIndex(8);
    }

    // Update is called once per frame
    void Update()
    {
        ReadInput();
        if (Input.GetMouseButtonDown(0))
        {
            //verificação do click do mouse
            Vector2 clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A click while the selected person is dead only clears the selection.
            if(Selected && !Selected.IsAlive)
            {
                Selected = null;
                return;
            }
            for (int i = 0; i < Slots.Length; i++)
            {
                if(Slots[i].Collider.bounds.Contains(clickPos))
                {
                    // Clicking an occupied slot selects its person; clicking an empty one moves
                    // the selected person there through Place.
                    if(Slots[i].PersonOnSlot)
                    {
                        Selected = Slots[i].PersonOnSlot;
                        return;
                    }
                    if (Selected)
                        Selected.Place(Slots[i]);
                }
            }
        }
    }

    private void OnEnable()
    {
        this.AddObserver(OnPersonDied, "PersonDied");
    }
    void OnPersonDied(object arg1, object arg2)
    {
        // The first argument is taken as the Person; a living one is ignored.
        Person psn = (Person)arg1;

        if (psn.IsAlive) return;

        if(psn.data.IsProtagonist)
        {
            print("Protagonista morreu");
            this.PostNotification("ProtagonistDied");
        }

        PeopleList.Remove(psn);
    }

    private void OnDisable()
    {
        this.RemoveObserver(OnPersonDied, "PersonDied");
    }

}
