using System;
using UnityEngine;

/// <summary>
/// One line of a dialog: who says it (an asset, so the dialog asset can point at it) and what is said.
/// </summary>
[Serializable]
public class Sentence
{
    public PersonData Person;
    public string Text;
}
