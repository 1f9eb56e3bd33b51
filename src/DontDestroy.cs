/*
 * Keeps a music object alive across scene loads, destroying this one when another music-tagged
 * object already exists.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    private void Awake()
    {
        GameObject[] musics = GameObject.FindGameObjectsWithTag("music");
        if (musics.Length > 1)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
}
