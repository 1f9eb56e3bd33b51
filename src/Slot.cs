/*
 * Holds a Person, a collider and a Lane for a slot, with no behavior of its own.
 */
using UnityEngine;

public class Slot : MonoBehaviour
{
    public Person PersonOnSlot;
    public BoxCollider2D Collider;
    public Lane Lane;
}
