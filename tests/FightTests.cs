using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class FightTests
{
    [Fact]
    public void WavesSpawnInLanesInBurstsAndEndWhenAllDied()
    {
        Level1();
        var waves = Find<WaveManager>();
        var wave = ScriptableObject.CreateInstance<Wave>();
        wave.Prefab = Find<GameManager>().ProceduralBaseWave.Prefab;
        wave.OnEnd = ScriptableObject.CreateInstance<GameEvent>();
        int roundOver = 0, ended = 0;
        Listen(waves.RoundOver, () => roundOver++);
        Listen(wave.OnEnd, () => ended++);
        (wave.NumberOfZombiesToEnd, wave.SpawnRateMin, wave.SpawnRateMax, wave.TriplesSpawnProbability) = (3, 1, 1.5f, 1);
        Engine.Frame();
        waves.StartWave(wave);
        float started = Time.time;
        FramesUntil(() => GameObject.FindGameObjectsWithTag("Zombie").Any());
        Assert.InRange(Time.time - started, 1, 1.55f);
        var zombies = GameObject.FindGameObjectsWithTag("Zombie");
        Assert.Equal(3, zombies.Length);
        foreach (var zombie in zombies)
        {
            // Each zombie's Window must match exactly one lane's window, and the zombie must stand
            // inside that lane's spawn area.
            var lane = waves.Lanes.Single(l => l.JanelaDaLinha == zombie.GetComponent<ZombieMove>().Window);
            Assert.True(lane.SpawnArea.OverlapPoint(zombie.transform.position));
        }
        // The first kills a survivor, then is shot twice while it plays its death: one death.
        var first = zombies[0].GetComponent<ZombieDamage>();
        // Placed on the second survivor, the first zombie attacks within one frame, which shows up
        // as a Kill trigger.
        first.transform.position = Find<PeopleManager>().PeopleList[1].transform.position;
        Engine.Frame();
        Assert.Contains("Kill", first.animator.triggers);
        first.TakeDamage(1000);
        first.TakeDamage(1000);
        zombies[1].GetComponent<ZombieDamage>().TakeDamage(1000);
        // The first zombie is hit twice and the second once, yet after 0.2 s neither RoundOver nor
        // OnEnd has fired: the wave ends only when all three are dead.
        Host.Run("wait 0.2");
        Assert.Equal((0, 0), (roundOver, ended));
        zombies[2].GetComponent<ZombieDamage>().TakeDamage(1000);
        Host.Run("wait 0.1");
        // The last death raises both events exactly once within 0.1 s and clears currentWave.
        Assert.Equal((1, 1), (roundOver, ended));
        Assert.Null(waves.currentWave);
        Host.Run("wait 2");

        (wave.NumberOfZombiesToEnd, wave.TriplesSpawnProbability, wave.DoubleSpawnProbability) = (2, 0, 1);
        waves.StartWave(wave);
        FramesUntil(() => GameObject.FindGameObjectsWithTag("Zombie").Any());
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Zombie").Length);
    }

    [Fact]
    public void EachWeaponFiresByItsMode()
    {
        Level1();
        var people = Find<PeopleManager>();
        foreach (var encounter in Find<GameManager>().RandomEncounters.Take(3)) people.AddToParty(encounter.Sentences[0].Person);
        // There is one target per lane at x = 3, so every survivor has something to fire at
        // throughout.
        var targets = Find<WaveManager>().Lanes.Select(l => Zombie(new Vector2(3, l.transform.position.y), 1e6f, true)).ToList();
        var shots = people.PeopleList.ToDictionary(p => p, p => new List<(float time, Bullet bullet)>());
        var seen = new HashSet<Bullet>();
        // Over 450 frames, seen.Add is true only the first time a bullet appears. Each new bullet
        // is credited to the survivor nearest it, stamped with Time.time, so bullets fired in one
        // frame form one volley.
        for (int i = 0; i < 450; i++)
        {
            Engine.Frame();
            foreach (var bullet in All<Bullet>().Where(seen.Add))
                shots[people.PeopleList.OrderBy(p => Vector2.Distance(p.transform.position, bullet.transform.position)).First()].Add((Time.time, bullet));
        }
        // For each mode the table gives bullet damage and durability, bullets per volley, the
        // least time in seconds between volleys, and the clip name every sound must have.
        var expected = new (ShootType mode, float damage, int durability, int perVolley, float gap, string sound)[]
        {
            (ShootType.Pistol, 25, 0, 1, 1, "pistol"), (ShootType.Shotgun, 20, 0, 3, 2.5f, "shotgun"),
            (ShootType.Sniper, 70, 50, 1, 3, "sniper"), (ShootType.Ak, 15, 0, 1, .25f, "ak"), (ShootType.Heavy, 5, 0, 1, .15f, "heavy")
        };
        foreach (var (mode, damage, durability, perVolley, gap, sound) in expected)
        {
            var person = people.PeopleList.First(p => p.FireArmMode == mode);
            var volleys = shots[person].GroupBy(s => s.time).ToList();
            Assert.True(volleys.Count >= 2, mode + " fired " + volleys.Count);
            Assert.All(shots[person], s => Assert.Equal((damage, durability), (s.bullet.DamageAmmount, s.bullet.Durability)));
            Assert.All(volleys, v => Assert.Equal(perVolley, v.Count()));
            // Every gap must exceed the mode's gap and at least one must lie within 0.05 of it.
            // For the pistol, 1.02 passes and 0.98 fails, so each weapon must fire as soon as it
            // may, not slower.
            var gaps = volleys.Zip(volleys.Skip(1), (a, b) => b.Key - a.Key).ToList();
            Assert.All(gaps, g => Assert.True(g > gap, mode + " gap " + g));
            Assert.Contains(gaps, g => g < gap + .05f);
            var audio = person.GetComponent<AudioSource>();
            Assert.All(audio.played, clip => Assert.Equal(sound, clip.name));
            var animator = person.GetComponentInChildren<Animator>();
            // The heavy gun is checked by a held Shooting flag and a source left playing, not by a
            // trigger per volley.
            if (mode == ShootType.Heavy)
            {
                Assert.True(animator.GetBool("Shooting") && audio.isPlaying);
                continue;
            }
            Assert.Equal(volleys.Count, animator.triggers.Count(t => t == "Shoot"));
            // An AK burst is seven shots with one sound; every other weapon sounds each shot.
            Assert.Equal(mode == ShootType.Ak ? gaps.Count(g => g > 3) + 1 : volleys.Count, audio.played.Count);
            // The first burst has six gaps under 3 s joining seven volleys before the first long
            // pause.
            if (mode == ShootType.Ak) Assert.Equal(6, gaps.TakeWhile(g => g < 3).Count());
        }

        foreach (var target in targets) Object.Destroy(target.gameObject);
        // With every target destroyed, 1.1 s later the heavy gunner must have dropped Shooting and
        // stopped its sound.
        Host.Run("wait 1.1");
        var heavy = people.PeopleList.First(p => p.FireArmMode == ShootType.Heavy);
        Assert.False(heavy.GetComponentInChildren<Animator>().GetBool("Shooting") || heavy.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void BulletsHurtZombiesLeaveAHitAndGo()
    {
        Level1();
        var prefab = Find<PeopleManager>().PeopleList[0].BulletPrefab;
        var zombie = Zombie(new Vector2(2, 0), 100, true);
        // A bullet from the first survivor's prefab starts at the origin, 2 left of the zombie,
        // and must take 15 of its 100 HP, leaving 85.
        var bullet = Object.Instantiate(prefab, new Vector3(0, 0), Quaternion.identity).GetComponent<Bullet>();
        FramesUntil(() => zombie.HP < 100);
        Assert.Equal(85, zombie.HP);
        // One frame after the hit, the bullet is gone and exactly one Damage effect exists; that
        // effect disappears within a second.
        Engine.Frame();
        Assert.False(bullet);
        Assert.Single(All<Damage>());
        Host.Run("wait 1");
        Assert.Empty(All<Damage>());

        var durable = Object.Instantiate(prefab, new Vector3(0, 0), Quaternion.identity).GetComponent<Bullet>();
        // With Durability 50, the bullet outlives the hit and flies on until it is removed at an x
        // between 10.6 and 11.
        durable.Durability = 50;
        FramesUntil(() => zombie.HP < 85);
        Engine.Frame();
        Assert.True(durable);
        FramesUntil(() => !durable);
        Assert.InRange(durable.transform.position.x, 10.6f, 11);
    }

    [Fact]
    public void ZombiesBreakWindowsThenHuntTheNearestSurvivor()
    {
        Level1();
        var window = Find<WaveManager>().Lanes[0].JanelaDaLinha;
        // The zombie starts at x = 9 on the first lane's row, with that lane's window set, and
        // must first hurt the window near x = -2.4.
        var zombie = Zombie(new Vector2(9, window.transform.position.y), 1e6f);
        zombie.GetComponent<ZombieMove>().Window = window;
        FramesUntil(() => window.HP < window.MaxHp);
        Assert.InRange(zombie.transform.position.x, -2.45f, -2.35f);
        Engine.Frame();
        // Sprites is indexed by HP in these asserts: 2 after this hit with a half fill, 0 once
        // broken and 4 after repair.
        Assert.Equal((2, window.Sprites[2], 0.5f), (window.HP, window.HUDSprite.sprite, window.GetComponentInChildren<WindowsCanvas>().ImageToFill.fillAmount));
        FramesUntil(() => window.IsDead);
        Assert.Equal((0, window.Sprites[0]), (window.HP, window.HUDSprite.sprite));
        // A broken window turns its collider object off, letting the zombie pass x = -3.3. The
        // window then returns to 4 HP with its collider back on.
        Assert.False(window.WindowColliderObject.activeSelf);
        FramesUntil(() => zombie.transform.position.x < -3.3f);
        FramesUntil(() => !window.IsDead);
        Assert.Equal((4, window.Sprites[4]), (window.HP, window.HUDSprite.sprite));
        Assert.True(window.WindowColliderObject.activeSelf);
        var move = zombie.GetComponent<ZombieMove>();
        // Once the zombie is inside, its path must end on the nearest survivor, which is also its
        // target.
        FramesUntil(() => move.path != null);
        var nearest = Find<PeopleManager>().PeopleList.OrderBy(p => Vector2.Distance(p.transform.position, zombie.transform.position)).First();
        Assert.Same(nearest.transform, move.target);
        Assert.Equal(nearest.transform.position, move.path.vectorPath.Last());
    }

    [Fact]
    public void ZombiesKillSurvivorsAndTheProtagonistsDeathEndsTheGame()
    {
        Level1();
        var people = Find<PeopleManager>();
        var (ana, bruno) = (people.PeopleList[0], people.PeopleList[1]);
        // The Alpha2 key and a click on the empty slot farthest from ana happen before any zombie
        // exists. The killer is then placed 1.5 right of bruno.
        Host.Run("key Alpha2");
        Click(people.Slots.Where(s => !s.PersonOnSlot).OrderBy(s => Vector2.Distance(s.transform.position, ana.transform.position)).Last());
        var portraits = Find<ProtraitHudManager>().GetComponentsInChildren<PortraitHud>();
        var killer = Zombie(bruno.transform.position + new Vector3(1.5f, 0), 100);
        FramesUntil(() => !bruno);
        // Bruno's death removes him from PeopleList and turns on only the second portrait's fade
        // sprite.
        Assert.Equal(new[] { ana }, people.PeopleList);
        Assert.Equal(new[] { false, true }, portraits.Select(p => p.FadeSprite.enabled));
        Assert.Contains("Kill", killer.animator.triggers);
        // The killer must still exist 1.8 s after the kill and be gone by 2 s.
        Host.Run("wait 1.8");
        Assert.True(killer);
        Host.Run("wait 0.2");
        Assert.False(killer);

        // A zombie beside ana, the protagonist, kills her. That must log "Protagonista morreu" and
        // show ProtagonistDiedDialog, and answering the dialog loads the GameOver scene.
        Zombie(ana.transform.position + new Vector3(1.5f, 0), 100);
        FramesUntil(() => !ana);
        Assert.Contains("Protagonista morreu", Debug.Logged);
        Assert.Same(Find<GameManager>().ProtagonistDiedDialog, Find<DialogManager>().CurrentDialog);
        Answer();
        Assert.Equal("GameOver", Engine.sceneName);
    }
}
