using UnityEngine;
using UnityEngine.UI;

public class WindowsCanvas : MonoBehaviour
{
    public Window ReferencedWindow;
    public Image ImageToFill;

    // Update is called once per frame
    void Update()
    {
        // The float cast avoids integer division; HP 3 of MaxHp 6 fills 0.5.
        ImageToFill.fillAmount = (float)ReferencedWindow.HP / ReferencedWindow.MaxHp;
    }
}
