/*
 * Shows a Dialog on a canvas one sentence at a time. PlayDialogo opens the canvas at sentence 0,
 * and while the dialog is active, each Return press or left click moves to the next sentence.
 * After the last sentence, the canvas closes and the dialog's yes-answer event runs.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DialogManager : MonoBehaviour
{
    public Dialog CurrentDialog;
    public GameObject CanvasHolder;
    public TextMeshProUGUI Text;
    public Image Sprite;
    public Image PortratiImage;
    public bool IsDialogActive;


    public void PlayDialogo(Dialog d){
        CanvasHolder.SetActive(true);
        this.CurrentDialog = d;
        SetSentence(0);
        IsDialogActive = true;
    }

    private void SetSentence(int index){
        Sentence s = CurrentDialog.Sentences[index];
        this.Text.text = s.Text;
        this.Sprite.sprite = s.Person.PortraitSprite;
        this.PortratiImage.color = s.Person.RepresentationColor;
        // Showing sentence 2 stores 3, which NextSentence reads as the next sentence to show. The
        // index lives on the shared asset, so it stays there until PlayDialogo resets it through
        // SetSentence(0).
        CurrentDialog.NextSentenceIndex = index + 1;
      
    }

    public void Update(){
        if (!IsDialogActive)
        {
            return;
        }
        // Both inputs are true only on the frame of the press, so holding Return advances one
        // sentence.
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetMouseButtonDown(0))
        {
            NextSentence();
      
        }
    }

    public void NextSentence(){
        if(IsDialogActive){
         
            // With three sentences, indices 0 to 2 are shown, and the press after index 2 closes
            // the dialog.
            if(CurrentDialog.NextSentenceIndex < CurrentDialog.Sentences.Length){
                
               
                SetSentence(CurrentDialog.NextSentenceIndex);
            }else{
                
                
            // The dialog closes before its answer runs, so a dialog started from the handler stays open.
            Dialog answered = CurrentDialog;
            DeativateDialog();
            if (answered.onYesAnswer != null)
            {
                answered.onYesAnswer.Invoke();               
            }
        }
      
        }else{
            return;
        }
    }

    void DeativateDialog(){
        CanvasHolder.SetActive(false);
        CurrentDialog= null;
        IsDialogActive = false;
    }




}
