/*
 * Tests the older wave manager and zombie against Level1's lanes, windows and survivors, after
 * giving each lane a trigger area. One test runs a spawner per lane under AntigoWaveManager and
 * checks batch sizes, timing and wave counters. The other follows one old zombie from its lane's
 * window to a survivor.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The old wave system and old zombie, added to Level1's lanes, windows and survivors.</summary>
public class OldSystemTests
{
    /// <summary>
    /// Adds a 24 by 2.4 trigger box tagged Lane to every lane of the level's WaveManager. The
    /// zombie test then expects that lane's JanelaDaLinha as the zombie's target.
    /// </summary>
    static Lane[] LanesWithAreas()
    {
        Level1();
        var lanes = Find<WaveManager>().Lanes;
        foreach (var lane in lanes)
        {
            var area = lane.gameObject.AddComponent<BoxCollider2D>();
            area.size = new Vector2(24, 2.4f);
            area.isTrigger = true;
            area.gameObject.tag = "Lane";
        }
        return lanes;
    }

    static GameObject OldZombie(float speed)
    {
        var zombie = new GameObject("OldZombie");
        zombie.AddComponent<Rigidbody2D>();
        zombie.AddComponent<BoxCollider2D>().size = new Vector2(.8f, .8f);
        zombie.AddComponent<Zombie>().Speed = speed;
        return Engine.Prefab(zombie);
    }

    [Fact]
    public void SpawnersDropBatchesAndTheManagerStartsTheNextWave()
    {
        var lanes = LanesWithAreas();
        var manager = new GameObject("AntigoWaveManager").AddComponent<AntigoWaveManager>();
        manager.ObjectCreatorHolder = new GameObject("Spawners");
        (manager.totalwaves, manager.subwaves, manager.wavesize) = (2, 2, new[] { 0, 0, 1 });
        // Speed 0 keeps every dropped zombie inside its spawner's box, so each zombie can be
        // traced back to the one spawner it overlaps.
        var prefab = OldZombie(0);
        var spawners = lanes.Select(lane =>
        {
            var box = new GameObject("Spawner").AddComponent<BoxCollider2D>();
            box.transform.SetParent(manager.ObjectCreatorHolder.transform);
            box.transform.position = new Vector3(8, lane.transform.position.y);
            box.size = new Vector2(2, 2);
            var spawner = box.gameObject.AddComponent<ObjectCreatorAreaRandom>();
            (spawner.prefabToSpawn, spawner.manager, spawner.spawnmax, spawner.spawnIntervalMin, spawner.spawnInterval) = (prefab, manager.gameObject, 2, .5f, .5f);
            return spawner;
        }).ToList();
        var dropped = spawners.ToDictionary(s => s, s => new List<float>());
        // Where(seen.Add) passes each zombie only the first time it appears, so every drop is
        // timed exactly once.
        var seen = new HashSet<Zombie>();
        for (int i = 0; i < 400; i++)
        {
            Engine.Frame();
            foreach (var zombie in All<Zombie>().Where(seen.Add))
                dropped[spawners.Single(s => s.GetComponent<BoxCollider2D>().OverlapPoint(zombie.transform.position))].Add(Time.time);
            // After the first frame the manager must already hold the spawners, in lane order.
            if (i == 0) Assert.Equal(spawners, manager.ObjectCreators);
        }
        // The subwave log lines must appear in exactly this order.
        Assert.Equal(new[] { "1subwave", "0subwave", "7subwave", "6subwave" }, Debug.Logged.Where(l => l.EndsWith("subwave")));
        Assert.Equal(2, manager.actualwave);
        foreach (var spawner in spawners)
        {
            // Each spawner ends with spawnmax lowered from 2 to 1 and has dropped five zombies: a
            // batch of three, then a batch of two. The first drop comes 0.5 to 1.1 s in, and drops
            // within a batch are 0.5 to 1.02 s apart.
            Assert.Equal(1, spawner.spawnmax);
            Assert.Equal(3 + 2, dropped[spawner].Count);
            Assert.InRange(dropped[spawner][0], .5f, 1.1f);
            foreach (var batch in new[] { dropped[spawner].Take(3), dropped[spawner].Skip(3) })
                Assert.All(batch.Zip(batch.Skip(1), (a, b) => b - a), gap => Assert.InRange(gap, .5f, 1.02f));
        }

        // With subwaves forced to 0, three seconds later the manager has set subwaves to 8 while
        // actualwave stays 2, and ten zombies exist.
        manager.subwaves = 0;
        Host.Run("wait 3");
        Assert.Equal((2, 8), (manager.actualwave, manager.subwaves));
        Assert.Equal(10, All<Zombie>().Length);
    }

    [Fact]
    public void OldZombieHitsItsLanesWindowThenChasesTheNearestSurvivor()
    {
        var lane = LanesWithAreas()[1];
        var window = lane.JanelaDaLinha;
        var zombie = Object.Instantiate(OldZombie(2), new Vector3(6, lane.transform.position.y), Quaternion.identity).GetComponent<Zombie>();
        Engine.Frame();
        Assert.Same(window, zombie.TargetWindow);
        // The first survivor, nearest to this window, dies on the way: the zombie must pass over her.
        var people = Find<PeopleManager>();
        var (ana, bruno) = (people.PeopleList[0], people.PeopleList[1]);
        bruno.Place(people.Slots[0]);
        ana.Place(people.Slots[4]);
        // A 100 HP level zombie next to Ana kills her, so Bruno must be chosen as the target
        // instead of her.
        Zombie(ana.transform.position + new Vector3(1.5f, 0), 100);
        FramesUntil(() => !ana);
        FramesUntil(() => window.HP < window.MaxHp);
        float firstHit = Time.time;
        // The window takes its first hit with the zombie stopped near x = -2.4.
        Assert.InRange(zombie.transform.position.x, -2.45f, -2.35f);
        FramesUntil(() => window.IsDead);
        // The window dies one AttackTime after the first hit, within 0.05 s.
        Assert.InRange(Time.time - firstHit, zombie.AttackTime, zombie.AttackTime + .05f);
        FramesUntil(() => zombie.TargetPerson);
        Assert.Null(zombie.TargetWindow);
        Assert.True(Vector2.Distance(zombie.transform.position, window.ZombieTarget.position) < .2f);
        Assert.Same(bruno, zombie.TargetPerson);
        Engine.Frame();
        var toNearest = (bruno.transform.position - zombie.transform.position).normalized;
        // One frame after retargeting, the velocity points at Bruno with magnitude Speed, within
        // 0.1.
        Assert.True(Vector2.Distance(toNearest * zombie.Speed, zombie.rb.velocity) < .1f);
    }
}
