/*
 * HUD entry for one Person. SetPerson fills in its colors, portrait and number, and while the
 * entry is enabled it listens for "PersonDied", showing the fade image when the sender is its own
 * person.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class PortraitHud: MonoBehaviour
{
    public Person person;
    public int index;
     public Image Color;
     public Image Color2;
     public Image Portrait;
     public Image FadeSprite;
     public TextMeshProUGUI Text;

    public void SetPerson(Person p, int i)
    {
        person = p;
       index = i;
       Color.color = person.RepresentationColor;
       Color2.color = person.RepresentationColor;
       Portrait.sprite = person.PortraitSprite;
       // Displays index + 1, so the person at index 0 shows 1.
       Text.text = (index+1).ToString();

    }

    private void OnEnable()
    {
        this.AddObserver(OnPersonDied, "PersonDied");
    }
    void OnPersonDied(object arg1, object arg2)
    {
        // The sender is cast to Person, so a "PersonDied" sender of another type throws here.
        Person p = (Person)arg1;
        if(person.Equals(p)){
            Fade();
        }
    }

    private void OnDisable()
    {
        this.RemoveObserver(OnPersonDied, "PersonDied");
    }

    public void Fade(){
        FadeSprite.enabled = true;
        
    }
}
