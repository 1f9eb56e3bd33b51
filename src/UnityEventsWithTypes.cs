/*
 * Serializable one-argument UnityEvent types for string, int, float and bool, usable as inspector
 * fields.
 */
using UnityEngine.Events;

[System.Serializable]
public class ResponseWithString : UnityEvent<string> { }

[System.Serializable]
public class ResponseWithInt : UnityEvent<int> { }

[System.Serializable]
public class ResponseWithFloat : UnityEvent<float> { }

[System.Serializable]
public class ResponseWithBool : UnityEvent<bool> { }
