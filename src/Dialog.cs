/*
 * Asset that holds a dialog's sentences, the next-sentence index that DialogManager advances and
 * stores here, and the yes and no answer events set in the editor.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName ="Dialog", menuName = "Dialog", order = 1)]
public class Dialog : ScriptableObject
{
    public Sentence[] Sentences;
    public int NextSentenceIndex;

    bool LastOneIsChoice;
    public Sentence ChoiceSentence;

    [Serializable]
    public class AnwserEvent : UnityEngine.Events.UnityEvent{}
    [SerializeField]
    public AnwserEvent onYesAnswer;
    [SerializeField]
    public AnwserEvent onNoAnswer;


}
