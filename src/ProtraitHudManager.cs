/*
 * Builds one PortraitHud child for each person in the scene's PeopleManager, numbered in list
 * order, and rebuilds them all on Reset.
 */
using UnityEngine;

public class ProtraitHudManager : MonoBehaviour
{
    public PeopleManager PM;
    public GameObject PortraitHudPrefab;
    void Start()
    {
     Create();   
    }
    void Create()
    {
        PM = FindObjectOfType<PeopleManager>();
        
        int i =0;
        foreach (Person p in PM.PeopleList)
        {
            PortraitHud ph = Instantiate(PortraitHudPrefab, transform).GetComponent<PortraitHud>();
            ph.SetPerson(p,i);
            i++;
        }
    }

    public void Reset()
    {
        foreach (Transform child in transform) {
            // Destroy takes effect at the end of the frame, so for that frame the old and new
            // children both sit under this transform.
            GameObject.Destroy(child.gameObject);
        }
        Create();
    }
}
