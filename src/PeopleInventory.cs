/*
 * Asset naming the protagonist and the other party members that PeopleManager spawns at scene
 * start.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName ="PeopleInventory", menuName="PeopleInventory", order = 1)]
public class PeopleInventory : ScriptableObject
{
    public PersonData Protagonist;
    public List<PersonData> People;
}
