/*
 * Static helpers, imported with using static, that act on the running game through Host commands
 * and Engine frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

/// <summary>Plays the example's scenes as a user would, through its typed commands.</summary>
static class Play
{
    public static T Find<T>() where T : Component => Object.FindObjectOfType<T>();

    public static void Level1()
    {
        Host.Start();
        Host.Run("key Space");
        Host.Run("start");
    }

    public static void Answer()
    {
        // Presses Return at most ten times and stops once no dialog manager exists or its dialog
        // has closed.
        for (int i = 0; i < 10 && Find<DialogManager>() && Find<DialogManager>().IsDialogActive; i++) Host.Run("key Return");
    }

    /// <summary>Kills every zombie as it comes until a dialog opens.</summary>
    public static void KillUntilDialog()
    {
        // Caps the loop at 20000 frames so that a dialog which never opens cannot hang the run.
        for (int i = 0; i < 20000 && !Find<DialogManager>().IsDialogActive; i++)
        {
            foreach (var zombie in GameObject.FindGameObjectsWithTag("Zombie")) zombie.GetComponent<ZombieDamage>().TakeDamage(1000);
            Engine.Frame();
        }
    }

    /// <summary>
    /// Invariant formatting keeps a dot as the decimal separator in any culture.
    /// </summary>
    public static void Click(Component at) => Host.Run(System.FormattableString.Invariant($"click {at.transform.position.x} {at.transform.position.y}"));

    public static Slot FreeSlot() => Find<PeopleManager>().Slots.First(s => !s.PersonOnSlot);

    /// <summary>A zombie from the level's prefab, as WaveManager makes them.</summary>
    public static ZombieDamage Zombie(Vector2 at, float hp, bool frozen = false)
    {
        var zombie = Object.Instantiate(Find<GameManager>().ProceduralBaseWave.Prefab, at, Quaternion.identity).GetComponent<ZombieDamage>();
        zombie.HP = hp;
        zombie.creator = Find<WaveManager>();
        if (frozen) zombie.move.Freeze();
        return zombie;
    }

    public static void Listen(GameEvent e, UnityAction call)
    {
        var response = new UnityEvent();
        response.AddListener(call);
        new GameObject("listener").AddComponent<EventListener>().eventAndResponses.Add(new EventAndResponse { gameEvent = e, response = response });
    }

    /// <summary>
    /// Only untagged objects are searched, so objects tagged Zombie, which KillUntilDialog targets,
    /// are not returned.
    /// </summary>
    public static T[] All<T>() => GameObject.FindGameObjectsWithTag("Untagged").Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();

    public static void FramesUntil(System.Func<bool> done)
    {
        // The condition is asserted after at most 5000 frames, so a timeout fails the test instead
        // of passing silently.
        for (int i = 0; i < 5000 && !done(); i++) Engine.Frame();
        Xunit.Assert.True(done());
    }
}
