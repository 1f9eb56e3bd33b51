/*
 * Runs one wave at a time. StartWave resets the counters, then Update spawns zombies in random
 * lanes after random delays until the wave's count is reached. It then waits for DeathNotification
 * to bring the living count to zero before raising the end events. Spawn links each zombie back to
 * this manager and to its lane's window.
 */
using UnityEngine;

public class WaveManager : MonoBehaviour
{
    public Wave currentWave;
    private bool startedWave;
    private float numberOfSpawnedZombies;
    public GameObject LaneHolder;
    public Lane[] Lanes;

    private float nextSpawn;
    private TimeSince timeSinceLastSpawn;
    private float numberOfAliveZombies;
    public GameEvent RoundOver;

    private void Awake()
    {
        Lanes = LaneHolder.GetComponentsInChildren<Lane>();
    }

    public void StartWave(Wave wave)
    {
        currentWave = wave;
        startedWave = true;
        nextSpawn = Random.Range(wave.SpawnRateMin, wave.SpawnRateMax);
        timeSinceLastSpawn = 0f;
        numberOfAliveZombies = 0;
        numberOfSpawnedZombies = 0;
        
        if(wave.SpawnAtStart)
        {
            Spawn();
        }
    }

    public void Update()
    {
        if (!startedWave) return;

        if (numberOfSpawnedZombies >= currentWave.NumberOfZombiesToEnd)
        {
            if(numberOfAliveZombies <= 0)
            {
                // RoundOver is raised only together with the wave's OnEnd, so a wave without OnEnd
                // ends without raising either.
                if(currentWave.OnEnd)
                {
                    RoundOver.Raise();
                    currentWave.OnEnd.Raise();
                }
                currentWave = null;
                startedWave = false;
            }
            return;
        }

        if (timeSinceLastSpawn > nextSpawn)
        {
            int NumberOfSpawns = 1;
            float roll = Random.value;

            // One roll serves both chances, with triple checked first: with triple 0.1 and double
            // 0.3, rolls below 0.1 give three and rolls up to 0.3 give two.
            if (roll < currentWave.TriplesSpawnProbability)
            {
                NumberOfSpawns = 3;
            }
            else if (roll < currentWave.DoubleSpawnProbability)
            {
                NumberOfSpawns = 2;
            }

            // Each Spawn resets the timer and counts one zombie, so a triple can pass the target,
            // for example going from 9 of 10 to 12.
            for (int i = 0; i < NumberOfSpawns; i++)
            {
                Spawn();
            }
        }
    }

    private void Spawn(int index = -1)
    {
        if (index == -1) index = Random.Range(0, Lanes.Length);

        var bounds = Lanes[index].SpawnArea;
        // A range of twice the size, scaled by half, gives an offset within half the area's size
        // around its center.
        var xSpawn = Random.Range(-bounds.size.x, bounds.size.x) * 0.5f;
        var ySpawn = Random.Range(-bounds.size.y, bounds.size.y) * 0.5f;
        GameObject NewZombie = Instantiate(currentWave.Prefab);
        NewZombie.transform.position = new Vector2(xSpawn + bounds.bounds.center.x, ySpawn + bounds.bounds.center.y);
        NewZombie.transform.rotation = transform.rotation;
        NewZombie.GetComponent<ZombieDamage>().creator = this;
        NewZombie.GetComponent<ZombieMove>().Window = Lanes[index].JanelaDaLinha;
        nextSpawn = Random.Range(currentWave.SpawnRateMin, currentWave.SpawnRateMax);
        timeSinceLastSpawn = 0;
        numberOfAliveZombies++;
        numberOfSpawnedZombies++;
    }

    public void DeathNotification()
    {
        numberOfAliveZombies--;
    }
}
