using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

// The engine is static, like Unity's: tests run one at a time, each from a clean engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EventAndDialogTests
{
    public EventAndDialogTests() => Engine.Reset();

    /// <summary>
    /// Each call makes its own GameObject, so two listeners of one event can be disabled or
    /// deactivated apart.
    /// </summary>
    static (EventListener listener, UnityEvent response) Listener(GameEvent e)
    {
        var listener = new GameObject("listener").AddComponent<EventListener>();
        var response = new UnityEvent();
        listener.eventAndResponses.Add(new EventAndResponse { gameEvent = e, response = response });
        return (listener, response);
    }

    [Fact]
    public void RaisedEventReachesEnabledListenersOnly()
    {
        var e = ScriptableObject.CreateInstance<GameEvent>();
        var (on, onResponse) = Listener(e);
        var (off, offResponse) = Listener(e);
        int heardOn = 0, heardOff = 0;
        onResponse.AddListener(() => heardOn++);
        offResponse.AddListener(() => heardOff++);
        Engine.Frame();
        // Disabling only the component, with its GameObject still active, must keep off from
        // hearing, giving the expected (1, 0).
        off.enabled = false;
        e.Raise();
        Assert.Equal((1, 0), (heardOn, heardOff));
        off.gameObject.SetActive(true);
        off.enabled = true;
        // The roles swap: deactivating on's whole GameObject silences it although its component
        // stays enabled, so the counts go from (1, 0) to (1, 1).
        on.gameObject.SetActive(false);
        e.Raise();
        Assert.Equal((1, 1), (heardOn, heardOff));

        // A raiser with no event set is expected to log exactly this line, naming its GameObject.
        var raiser = new GameObject("raiser").AddComponent<EventRaiser>();
        raiser.RaiseEvent();
        Assert.Equal("Event was not set for Event Raiser on GameObject named:raiser", Debug.Logged.Last());
        raiser.eventToRaise = e;
        // On is still inactive, so this raise reaches off alone and takes heardOff from 1 to 2.
        raiser.RaiseEvent();
        Assert.Equal(2, heardOff);
    }

    [Fact]
    public void DialogShowsEachSentenceAndAnswersYesAfterTheLast()
    {
        var manager = new GameObject("dialog").AddComponent<DialogManager>();
        manager.CanvasHolder = new GameObject("canvas");
        // The canvas starts inactive so the test can see PlayDialogo switch it on.
        manager.CanvasHolder.SetActive(false);
        manager.Text = manager.CanvasHolder.AddComponent<TextMeshProUGUI>();
        manager.Sprite = manager.CanvasHolder.AddComponent<Image>();
        manager.PortratiImage = new GameObject("frame").AddComponent<Image>();
        var ana = ScriptableObject.CreateInstance<PersonData>();
        ana.PortraitSprite = new Sprite();
        ana.RepresentationColor = new Color(1, 0, 0);
        var bruno = ScriptableObject.CreateInstance<PersonData>();
        bruno.PortraitSprite = new Sprite();
        bruno.RepresentationColor = new Color(0, 0, 1);
        var dialog = ScriptableObject.CreateInstance<Dialog>();
        dialog.Sentences = new[] { new Sentence { Person = ana, Text = "Hi" }, new Sentence { Person = bruno, Text = "Go" } };
        dialog.onYesAnswer = new Dialog.AnwserEvent();
        int yes = 0;
        dialog.onYesAnswer.AddListener(() => yes++);
        Engine.Frame();

        // The first sentence must show at once, with no frame in between: its text, the speaker's
        // portrait sprite and the speaker's colour on the frame image.
        manager.PlayDialogo(dialog);
        Assert.True(manager.CanvasHolder.activeSelf);
        Assert.Equal(("Hi", ana.PortraitSprite, ana.RepresentationColor), (manager.Text.text, manager.Sprite.sprite, manager.PortratiImage.color));
        Input.PressKey(KeyCode.Return);
        Engine.Frame();
        Assert.Equal(("Go", bruno.PortraitSprite, bruno.RepresentationColor), (manager.Text.text, manager.Sprite.sprite, manager.PortratiImage.color));
        // A frame with no input keeps the last sentence on screen; only the click below answers
        // yes, closing the canvas and ending the dialog.
        Engine.Frame();
        Assert.Equal("Go", manager.Text.text);
        Input.Click(new Vector2(0, 0));
        Engine.Frame();
        Assert.Equal(1, yes);
        Assert.False(manager.CanvasHolder.activeSelf);
        Assert.False(manager.IsDialogActive);

        // An answer that starts another dialog on the same manager leaves that dialog shown.
        var chained = ScriptableObject.CreateInstance<Dialog>();
        chained.Sentences = new[] { new Sentence { Person = bruno, Text = "Again?" } };
        chained.onYesAnswer = new Dialog.AnwserEvent();
        chained.onYesAnswer.AddListener(() => manager.PlayDialogo(dialog));
        // Return on chained's one sentence answers yes, and its listener restarts dialog from
        // inside the answer. The manager must then show dialog's first line and stay open.
        manager.PlayDialogo(chained);
        Input.PressKey(KeyCode.Return);
        Engine.Frame();
        Assert.True(manager.IsDialogActive && manager.CanvasHolder.activeSelf);
        Assert.Equal(("Hi", dialog), (manager.Text.text, manager.CurrentDialog));
    }

    [Fact]
    public void NotificationsReachTheirObserversAndSurviveRemovalDuringAPost()
    {
        // onlyA listens to sender a only, and any listens to every sender and removes itself while
        // running. So post 1 reaches onlyA then any, post 2 from b and post 4 reach no one, and
        // post 3 reaches onlyA, giving a:1, any:1, a:3.
        object a = new object(), b = new object();
        var heard = new List<string>();
        Action<object, object> onlyA = (sender, e) => heard.Add("a:" + e), any = null;
        any = (sender, e) =>
        {
            heard.Add("any:" + e);
            this.RemoveObserver(any, "N");
        };
        this.AddObserver(onlyA, "N", a);
        this.AddObserver(any, "N");
        a.PostNotification("N", 1);
        b.PostNotification("N", 2);
        a.PostNotification("N", 3);
        this.RemoveObserver(onlyA, "N", a);
        a.PostNotification("N", 4);
        Assert.Equal(new[] { "a:1", "any:1", "a:3" }, heard);
    }
}
