/*
 * Asset describing one zombie wave: spawn interval range, zombie count to finish, prefab,
 * multi-spawn chances and the event raised at the end.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Wave", menuName = "Wave", order = 1)]
public class Wave : ScriptableObject
{
    public bool SpawnAtStart = false;
    public float SpawnRateMin;
    public float SpawnRateMax;
    public float NumberOfZombiesToEnd;
    public GameObject Prefab;
    public float DoubleSpawnProbability = 0f;
    public float TriplesSpawnProbability = 0f;
    public GameEvent OnEnd;
}
