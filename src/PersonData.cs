/*
 * Asset of one character's fixed traits: portrait, color, weapon mode and prefabs, max HP,
 * animator controller and whether it is the protagonist.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PersonData", menuName = "PersonData", order = 1)]
public class PersonData : ScriptableObject
{
    public string nome;
    public Sprite PortraitSprite;
    public Color RepresentationColor;
    public GameObject BulletPrefab;
    public bool IsProtagonist;
    public int MaxHp;
    public ShootType FireArmMode;
    public RuntimeAnimatorController Animator;
    public GameObject PersonPrefab;
}
