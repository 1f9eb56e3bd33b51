using System.Linq;
using UnityEngine;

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
        for (int i = 0; i < 10 && Find<DialogManager>().IsDialogActive; i++) Host.Run("key Return");
    }

    /// <summary>Kills every zombie as it comes until a dialog opens.</summary>
    public static void KillUntilDialog()
    {
        for (int i = 0; i < 20000 && !Find<DialogManager>().IsDialogActive; i++)
        {
            foreach (var zombie in GameObject.FindGameObjectsWithTag("Zombie")) zombie.GetComponent<ZombieDamage>().TakeDamage(1000);
            Engine.Frame();
        }
    }

    public static void Click(Component at) => Host.Run(System.FormattableString.Invariant($"click {at.transform.position.x} {at.transform.position.y}"));

    public static Slot FreeSlot() => Find<PeopleManager>().Slots.First(s => !s.PersonOnSlot);
}
