/*
 * Spawns copies of a prefab at random points around this object, using its BoxCollider2D's size,
 * with a random wait before each spawn. When a run ends, it tells the manager's AntigoWaveManager.
 * Start begins the first run, and ReSpawnWave resets the count and starts another run with a new
 * maximum.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectCreatorAreaRandom : MonoBehaviour
{
    [Header("Object creation")]
    public GameObject prefabToSpawn;
    public int spawneds;
    public int newwavesize;
    public bool boss;
    public GameObject manager;
    private BoxCollider2D boxCollider2D;
    void Start()
    {

        boxCollider2D = GetComponent<BoxCollider2D>();

        StartCoroutine(SpawnObject());

    }



    IEnumerator SpawnObject()
    {
        // The wait is drawn between spawnIntervalMin and spawnIntervalMin + spawnInterval; with
        // the defaults 2 and 10, that is 2 to 12.
        float randomTime = UnityEngine.Random.Range(spawnIntervalMin, spawnIntervalMin + spawnInterval);
        yield return new WaitForSeconds(randomTime);
        // Starting from 0 with spawnmax 10, the loop runs while spawneds is 0 through 10, so it
        // spawns 11 objects.
        while (spawneds <= spawnmax)
        {
            spawneds = spawneds + 1;    
            // Drawing over ±size and halving keeps the offset within half the box size each way;
            // the collider's offset and this object's scale and rotation are not applied.
            float xPos = UnityEngine.Random.Range(-boxCollider2D.size.x, boxCollider2D.size.x) * .5f;
            float yPos = UnityEngine.Random.Range(-boxCollider2D.size.y, boxCollider2D.size.y) * .5f;
            randomTime = UnityEngine.Random.Range(spawnIntervalMin, spawnIntervalMin + spawnInterval);

            GameObject createObject = Instantiate(prefabToSpawn);

            createObject.transform.position = new Vector2(xPos + transform.position.x, yPos + transform.position.y);
            createObject.transform.rotation = transform.rotation;
            // A wait also follows the last spawn, so the manager is told one interval after it.
            yield return new WaitForSeconds(randomTime);
        }
        manager.GetComponent<AntigoWaveManager>().Subtractsubwave();


    }
    /// <summary>
    /// Called while a run is still going, this starts a second coroutine that shares spawneds; both
    /// stop once the shared count passes spawnmax, and each one notifies the manager.
    /// </summary>
    public void ReSpawnWave(int spawnmax1)
    {
        spawneds = 0;
        spawnmax = spawnmax1;
        StartCoroutine(SpawnObject());
    }




    [Header("Other options")]

    public float spawnInterval = 10f; // Extra random time added on top of the minimum wait between spawns
    public float spawnIntervalMin = 2; // Minimum time wait between spawns
    public int spawnmax = 10; // Maximum number of objects to spawn



}
