/*
 * Counts down subwaves through Subtractsubwave. When Update sees the count at zero, it resets it
 * to eight and advances to the next wave, asking every child ObjectCreatorAreaRandom to respawn
 * with that wave's size.
 */
using UnityEngine;

public class AntigoWaveManager : MonoBehaviour
{
    // Start is called before the first frame update

    public int actualwave = 1;
    public int totalwaves = 5;
    public int subwaves = 8;
    public int[] wavesize;
    public GameObject ObjectCreatorHolder;
    public ObjectCreatorAreaRandom[] ObjectCreators;
    void Start()
    {
        ObjectCreators = ObjectCreatorHolder.GetComponentsInChildren<ObjectCreatorAreaRandom>();
    }

    // Update is called once per frame
    void Update()
    {
        if (subwaves <= 0)
        {
            subwaves = 8;
            Newwave();
        }
    }

    void Newwave()
    {
        if (actualwave < totalwaves)
        {
            actualwave++;
            for (int i = 0; i < ObjectCreators.Length; i++)
            {
                // The index is the already-incremented wave, so wavesize needs entries up to
                // totalwaves; with totalwaves 5 the last call reads wavesize[5].
                ObjectCreators[i].ReSpawnWave(wavesize[actualwave]);
            }
        }
    }

    public void Subtractsubwave()
    {
        subwaves--;
        print(subwaves + "subwave");
    }
}
