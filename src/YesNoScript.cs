/*
 * Yes/no selector: any vertical input flips the choice once, and the axis has to return to zero
 * before it can flip again. Start selects Yes.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class YesNoScript :  MonoBehaviour
{
    public Boolean Selected;
    public TextMeshProUGUI Yes;
    public TextMeshProUGUI No;
    public Color SelectedColor;
    public Color DesselectedColor;

    public RectTransform Bullet1;
    public RectTransform Bullet2;

    /// <summary>
    /// Set on the first frame of vertical input and cleared when the axis reads zero, so holding a
    /// key flips the choice once, not every frame.
    /// </summary>
    bool hasChanged = false;
    private void Start() {
        SetSelected(true);
    }

    private void Update() {
        var vertical = Input.GetAxisRaw("Vertical");
        if( vertical != 0)
        {
            if(!hasChanged){
                SetSelected(!Selected);
            }
            hasChanged =true;
           
        }else{
            hasChanged = false;
        }
    }

    /// <summary>
    /// When value is true, Yes takes SelectedColor and Bullet1 is shown; otherwise No and Bullet2
    /// do.
    /// </summary>
    private void SetSelected(Boolean value){
        Selected = value;
        Yes.color = Selected ? SelectedColor : DesselectedColor;
        No.color = !Selected ? SelectedColor : DesselectedColor;

        Bullet1.gameObject.SetActive(value);
        Bullet2.gameObject.SetActive(!value);
    }
}
