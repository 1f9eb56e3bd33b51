/*
 * Plays the game end to end through Host text commands and the Play helpers, then checks scene
 * names, component state and transforms. Each test begins with Host.Start or with Level1. The
 * cases cover the menu intro, returning to the menu from credits and game over, the story and
 * procedural wave cycle, recruiting from encounters, survivor selection and movement, and the
 * yes/no toggle.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class LevelTests
{
    [Fact]
    public void MainMenuIntroThenStartOrCredits()
    {
        Host.Start();
        // Until a key dismisses the intro, the start command finds no button and returns a message
        // instead of loading a scene.
        Assert.StartsWith("no start button", Host.Run("start"));
        Host.Run("key Space");
        var menu = Find<MainMenu>();
        Assert.Equal(menu.menuSound, menu.GetComponent<AudioSource>().played);
        Assert.All(menu.menuButtons, b => Assert.True(b.activeSelf));
        // After two seconds the house image has faded below alpha 0.05, and the three transforms
        // are at their resting positions.
        Host.Run("wait 2");
        Assert.True(menu.houseNormal.GetComponent<Image>().color.a < 0.05f);
        Assert.Equal((0f, -252f), (menu.InCred.localPosition.x, menu.InCred.localPosition.y));
        Assert.Equal((-401f, 244f), (menu.Not.localPosition.x, menu.Not.localPosition.y));
        Assert.Equal((0f, 500f), (menu.pressAny.localPosition.x, menu.pressAny.localPosition.y));
        Host.Run("credits");
        Assert.Equal("Creditos", Engine.sceneName);

        // Restarting goes back to the menu so that Return can be checked as the other intro key.
        // Entering Level1 must leave no object tagged music behind.
        Host.Start();
        Host.Run("key Return");
        Host.Run("start");
        Assert.Equal("Level1", Engine.sceneName);
        Assert.Empty(GameObject.FindGameObjectsWithTag("music"));
    }

    [Fact]
    public void CreditsAndGameOverGoBackToMenuWithOneMusic()
    {
        Host.Start();
        var music = GameObject.FindGameObjectWithTag("music");
        Host.Run("key Space");
        Host.Run("credits");
        Host.Run("wait 1");
        Assert.Equal("Creditos", Engine.sceneName);
        Host.Run("key Space");
        Assert.Equal("Menu", Engine.sceneName);
        Assert.Equal(new[] { music }, GameObject.FindGameObjectsWithTag("music"));
        // GameOver is loaded directly. A click after one second returns to the menu, still with
        // only the music object captured at the first start.
        Engine.Load("GameOver");
        Host.Run("wait 1");
        Host.Run("click 0 0");
        Assert.Equal("Menu", Engine.sceneName);
        Assert.Equal(new[] { music }, GameObject.FindGameObjectsWithTag("music"));
    }

    [Fact]
    public void StoryDialogsStartWavesThenProceduralWavesGetHarder()
    {
        Level1();
        var game = Find<GameManager>();
        var dialogs = Find<DialogManager>();
        var waves = Find<WaveManager>();
        // Before the first answer, the first story dialog is shown and no wave runs. Each answer
        // starts the wave for that story step.
        Assert.Same(game.HistoryDialogs[0], dialogs.CurrentDialog);
        Assert.Null(waves.currentWave);
        Answer();
        Assert.Same(game.HistoryWaves[0], waves.currentWave);
        KillUntilDialog();
        Assert.Same(game.HistoryDialogs[1], dialogs.CurrentDialog);
        Answer();
        Assert.Same(game.HistoryWaves[1], waves.currentWave);
        KillUntilDialog();
        Assert.Contains(dialogs.CurrentDialog, game.RandomEncounters);
        Answer();
        var wave = game.ProceduralWave;
        Assert.Same(wave, waves.currentWave);
        // ProceduralWave is one object that is changed in place between rounds, so its values are
        // copied into a tuple to compare against after the next round.
        var first = (wave.NumberOfZombiesToEnd, wave.SpawnRateMin, wave.SpawnRateMax, wave.DoubleSpawnProbability, wave.TriplesSpawnProbability);
        Assert.True(first.NumberOfZombiesToEnd > game.ProceduralBaseWave.NumberOfZombiesToEnd);
        KillUntilDialog();
        Answer();
        Assert.True(wave.NumberOfZombiesToEnd > first.NumberOfZombiesToEnd);
        Assert.True(wave.SpawnRateMin < first.SpawnRateMin && wave.SpawnRateMax < first.SpawnRateMax);
        Assert.True(wave.DoubleSpawnProbability > first.DoubleSpawnProbability && wave.TriplesSpawnProbability > first.TriplesSpawnProbability);
    }

    [Fact]
    public void EncountersRecruitUntilThePartyIsFull()
    {
        Level1();
        var game = Find<GameManager>();
        var dialogs = Find<DialogManager>();
        var people = Find<PeopleManager>();
        for (int i = 0; i < 2; i++)
        {
            Answer();
            KillUntilDialog();
        }
        // The seed values act as the two previous picks, so the first encounter must also differ
        // from them. Each later pick must differ from the last two recorded.
        var recent = new System.Collections.Generic.List<int> { 3, 2 };
        while (people.PeopleList.Count < 7)
        {
            int pick = game.RandomEncounters.IndexOf(dialogs.CurrentDialog);
            Assert.DoesNotContain(pick, recent.TakeLast(2));
            recent.Add(pick);
            var stranger = dialogs.CurrentDialog.Sentences[0].Person;
            int before = people.PeopleList.Count;
            Answer();
            // Each answer recruits exactly one survivor, the speaker of the encounter's first
            // sentence, into a slot that no other survivor holds.
            Assert.Equal(before + 1, people.PeopleList.Count);
            var recruit = people.PeopleList.Last();
            Assert.Same(stranger, recruit.data);
            Assert.Same(recruit, recruit.CurrentSlot.PersonOnSlot);
            Assert.Equal(people.PeopleList.Count, people.PeopleList.Select(p => p.CurrentSlot).Distinct().Count());
            // The short wait lets the portrait HUD rebuild, after which its portraits list the
            // survivors in party order.
            Host.Run("wait 0.1");
            var portraits = Find<ProtraitHudManager>().GetComponentsInChildren<PortraitHud>();
            Assert.Equal(people.PeopleList, portraits.Select(p => p.person));
            KillUntilDialog();
        }
        Assert.Same(game.PartyFullEncounter, dialogs.CurrentDialog);
    }

    [Fact]
    public void SurvivorsArePlacedSelectedAndMovedByKeysAndClicks()
    {
        Level1();
        var people = Find<PeopleManager>();
        var (ana, bruno) = (people.PeopleList[0], people.PeopleList[1]);
        Assert.True(ana.IsProtagonist);
        Assert.NotSame(ana.CurrentSlot, bruno.CurrentSlot);
        Assert.All(people.PeopleList, p => Assert.Same(p, p.CurrentSlot.PersonOnSlot));
        Assert.Equal(ana.CurrentSlot.transform.position, ana.transform.position);

        Click(ana.CurrentSlot);
        Assert.Same(ana, people.Selected);
        // Number keys select by party position; Alpha9 leaves the selection unchanged.
        Host.Run("key Alpha2");
        Assert.Same(bruno, people.Selected);
        Assert.Equal(1f, bruno.CircleRenderer.color.a);
        Host.Run("key Alpha9");
        Assert.Same(bruno, people.Selected);
        var old = bruno.CurrentSlot;
        // Clicking a free slot while a survivor is selected moves that survivor there, clears the
        // old slot and snaps the survivor's position to the new slot.
        var free = FreeSlot();
        Click(free);
        Assert.Same(free, bruno.CurrentSlot);
        Assert.Same(bruno, free.PersonOnSlot);
        Assert.Null(old.PersonOnSlot);
        Assert.Equal(free.transform.position, bruno.transform.position);
        Click(ana.CurrentSlot);
        Assert.Same(ana, people.Selected);
        // Selecting another survivor dims the previous one's circle to alpha 0.4, against 1 while
        // it was selected.
        Assert.Equal(0.4f, bruno.CircleRenderer.color.a);
    }

    [Fact]
    public void YesNoTogglesOncePerPress()
    {
        Level1();
        var yesNo = Find<YesNoScript>();
        Assert.True(yesNo.Selected);
        Host.Run("up");
        Assert.False(yesNo.Selected);
        Assert.False(yesNo.Bullet1.gameObject.activeSelf);
        Assert.Equal(yesNo.SelectedColor, yesNo.No.color);
        Host.Run("down");
        Assert.True(yesNo.Selected);
        // Holding vertical at -1 over two frames must flip the choice only once; a second flip
        // would leave Selected true.
        Input.SetVertical(-1);
        Engine.Frame();
        Input.SetVertical(-1);
        Engine.Frame();
        Assert.False(yesNo.Selected);
    }
}
