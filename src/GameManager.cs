/*
 * Drives the story by alternating dialogs and waves. Scripted HistoryWaves and HistoryDialogs play
 * in order, and once they run out each new wave is a harder copy of a procedural base and each
 * dialog is a random encounter. Start copies the base wave into a runtime instance and plays the
 * first dialog; EnableWave and StartDialog each advance their own counter. Either death
 * notification plays the protagonist-died dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public DialogManager manager;
    public Dialog ProtagonistDiedDialog;
    public WaveManager waveManager;
    public Wave[] HistoryWaves;
    public Dialog[] HistoryDialogs;
    public int CurrentWave;
    public int CurrentHistyotDialog;
    public Wave ProceduralBaseWave;
    public Wave ProceduralWave;
    public GameEvent NextDialog;
    public PeopleManager pm;
    public List<Dialog> RandomEncounters;
    public Dialog PartyFullEncounter;
    Queue<int> LastRandomEncounters;

    public void EnableWave()
    {
        if (CurrentWave < HistoryWaves.Length)
        {
            waveManager.StartWave(HistoryWaves[CurrentWave]);
        }
        else
        {
            
            // Each procedural wave builds on the last: one call adds 1 to 3 zombies, shortens both
            // spawn rate limits by 0.1 to 0.4 seconds and raises the double and triple spawn
            // chances.
            ProceduralWave.NumberOfZombiesToEnd += Random.Range(1, 4);
            ProceduralWave.SpawnAtStart = Random.value > 0.5f;
            ProceduralWave.SpawnRateMax -= 0.1f + Random.value * 0.3f;
            ProceduralWave.SpawnRateMin -= 0.1f + Random.value * 0.3f;
            ProceduralWave.DoubleSpawnProbability += 0.05f + Random.value*0.05f;
            ProceduralWave.TriplesSpawnProbability += 0.04f + Random.value*0.04f;
            ProceduralWave.OnEnd = NextDialog;
            waveManager.StartWave(ProceduralWave);
        }
        CurrentWave++;
    }

    public void StartDialog()
    {
        if (CurrentHistyotDialog < HistoryDialogs.Length)
        {
            manager.PlayDialogo(HistoryDialogs[CurrentHistyotDialog]);
        }
        else
        {
            // Seven or more members in PeopleList get the party-full encounter instead of a random
            // one.
            if(pm.PeopleList.Count >= 7)
            {
                manager.PlayDialogo(PartyFullEncounter);
            }
            else
            {
                int randomEncounter;
                // Rerolls until the index is not one of the two held in LastRandomEncounters, so
                // RandomEncounters needs more than two entries for the loop to finish.
                do
                {
                    randomEncounter = Random.Range(0, RandomEncounters.Count);
                } while (LastRandomEncounters.Contains(randomEncounter));
                // Dropping the oldest index and adding the new one keeps the queue at two: the
                // last two encounters played.
                LastRandomEncounters.Dequeue();
                LastRandomEncounters.Enqueue(randomEncounter);
                manager.PlayDialogo(RandomEncounters[randomEncounter]);
            }
        }
        CurrentHistyotDialog++;
    }

    private void Start()
    {
        // A fresh instance is changed each wave, so the ProceduralBaseWave asset keeps its values.
        ProceduralWave = ScriptableObject.CreateInstance<Wave>();
        ProceduralWave.NumberOfZombiesToEnd = ProceduralBaseWave.NumberOfZombiesToEnd;
        ProceduralWave.Prefab = ProceduralBaseWave.Prefab;
        ProceduralWave.SpawnAtStart = ProceduralBaseWave.SpawnAtStart;
        ProceduralWave.SpawnRateMax = ProceduralBaseWave.SpawnRateMax;
        ProceduralWave.SpawnRateMin = ProceduralBaseWave.SpawnRateMin;
        ProceduralWave.DoubleSpawnProbability = ProceduralBaseWave.DoubleSpawnProbability;
        ProceduralWave.TriplesSpawnProbability = ProceduralBaseWave.TriplesSpawnProbability;
        LastRandomEncounters = new Queue<int>();
        // Seeds the recent-encounter queue with indices 3 and 2, so the first random encounter is
        // never one of those.
        LastRandomEncounters.Enqueue(3);
        LastRandomEncounters.Enqueue(2);
        manager.PlayDialogo(HistoryDialogs[CurrentHistyotDialog++]);
    }

    private void OnEnable()
    {
        // add self as an observer
        this.AddObserver(OnEveryoneDied, "EveryoneDied");
        this.AddObserver(OnEveryoneDied, "ProtagonistDied");
    }

    private void OnEveryoneDied(object arg1, object arg2)
    {
        manager.PlayDialogo(ProtagonistDiedDialog);
    }

    private void OnDisable()
    {
        // remove self as an observer
        this.RemoveObserver(OnEveryoneDied, "EveryoneDied");
        this.RemoveObserver(OnEveryoneDied, "ProtagonistDied");
    }

    public void GameOver()
    {
        SceneManager.LoadScene("GameOver");
    }
}
