/*
 * Drives the level menu through text commands and checks what it shows. Each test starts the Menu
 * scene with Program.Start, sends clicks, key presses and waits through Run, then reads the screen
 * dump from Show or objects found by name. It checks the stored progress through SnakeConstants.
 * The tests expect each run to begin with 900 fun points, only Park unlocked and English texts.
 */
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Counts regex matches, so a pattern such as UnlockedLevel\(Clone\) tallies the level buttons
    /// in the dump.
    /// </summary>
    static int Count(string text, string pattern) { return Regex.Matches(text, pattern).Count; }

    [Fact]
    public void MenuOpensWithTheLevelItsPriceFunPointsAndTheLevelGrid()
    {
        Program.Start("Menu");
        string screen = Show();
        Assert.Contains("LevelName: Park", screen);
        Assert.Contains("LevelPrice: 1500", screen);
        Assert.Contains("FunPoints: 900", screen);
        Assert.Contains("Title: Pick a party", screen);
        // Exactly one unlocked button, labelled 1; the trailing \n keeps a label such as 10 from
        // matching.
        Assert.Equal(1, Count(screen, @"UnlockedLevel\(Clone\): 1\n"));
        // Seven locked buttons labelled 2 to 8, so the grid holds eight levels with only Park
        // open.
        Assert.Equal(7, Count(screen, @"LockedLevel\(Clone\): [2-8]"));
    }

    [Fact]
    public void NextPrevAndLevelButtonsSelectALevelAndItsSelectObjectMoves()
    {
        Program.Start("Menu");
        // Park is first, so Next selects Beach, which is locked: the Unlock button appears and Run
        // reports the Start click as refused.
        Run("click Next");
        Assert.Contains("LevelName: Beach", Show());
        Assert.Contains("Unlock: Unlock", Show());
        Assert.Equal("Start is not interactable", Run("click Start"));

        // The list wraps: Prev from Beach gives Park, a second Prev gives Space at the end, and
        // Next from Space returns to Park.
        Run("click Prev", "click Prev");
        Assert.Contains("LevelName: Space", Show());
        Run("click Next");
        Assert.Contains("LevelName: Park", Show());
        Assert.DoesNotContain("Unlock: Unlock", Show());

        // A level button selects by its number; after a second the chosen level's select object
        // sits at y 0 and Park's has moved down to -10.
        Run("click 3", "wait 1");
        Assert.Contains("LevelName: Club", Show());
        Assert.Equal(0f, GameObject.Find("SelectClub").transform.position.y);
        Assert.Equal(-10f, GameObject.Find("SelectPark").transform.position.y);
    }

    [Fact]
    public void UnlockWithTooFewPointsShowsTheErrorAndSpendsNothing()
    {
        Program.Start("Menu");
        // Beach costs 1500 and the store holds 900, so the unlock fails without touching points or
        // levels.
        Run("click 2", "click Unlock");
        Assert.Contains("UnlockErrorText: Not enough fun points", Show());
        Assert.Equal(900, SnakeConstants.getFunPoints());
        Assert.DoesNotContain("Beach", SnakeConstants.levelsAvailable());
    }

    [Fact]
    public void UnlockSpendsThePriceRebuildsTheButtonsAndRaisesThePrice()
    {
        SnakeConstants.updateFunPoints(5000);
        Program.Start("Menu");
        // With 5000 points, 5000 − 1500 = 3500 remain, the next price shown is 2000 and Start
        // becomes usable.
        Run("click 2", "click Unlock", "wait 1");
        string screen = Show();
        Assert.Equal(3500, SnakeConstants.getFunPoints());
        Assert.Contains("LevelPrice: 2000", screen);
        Assert.DoesNotContain("Unlock: Unlock", screen);
        Assert.True(Find<Button>("Start").interactable);
        Assert.Equal(2, Count(screen, @"UnlockedLevel\(Clone\)"));
        // Level\(Clone\) matches both UnlockedLevel and LockedLevel clones, so this counts all
        // eight buttons.
        Assert.Equal(8, Count(screen, @"Level\(Clone\)"));
    }

    [Fact]
    public void PartyMachineSellsAHelperForItsPriceOnly()
    {
        SnakeConstants.updateFunPoints(1500);
        Program.Start("Menu");
        // Girl3 sells a caller: 1500 − 999 = 501 points remain, and the popup names it and shows
        // the helper counts.
        Run("click Girl3");
        string screen = Show();
        Assert.Contains("GirlName: Caller", screen);
        Assert.Contains("Callers: 1", screen);
        Assert.Contains("Magnets: 0", screen);
        Assert.Equal("caller", Find<Image>("GirlPicture").sprite.name);
        Assert.Equal(501, SnakeConstants.getFunPoints());

        // Escape closes the popup; with 501 points a click on Girl1 changes neither points nor
        // magnets and opens no popup.
        Run("press escape", "click Girl1");
        Assert.Equal(501, SnakeConstants.getFunPoints());
        Assert.Equal(0, SnakeConstants.magnetCount());
        Assert.DoesNotContain("GirlName", Show());
    }

    [Fact]
    public void LanguageSwitchesEveryTranslatedTextAndIsRememberedWithTheProgress()
    {
        Program.Start("Menu");
        // Three cheats lift 900 to 2400, the Beach unlock spends 1500 back to 900, and Prev
        // returns to Park so its Russian name shows.
        Run("click ru", "click Cheat", "click Cheat", "click Cheat", "click Next", "click Unlock", "click Prev");
        string screen = Show();
        Assert.Contains("LevelName: Парк", screen);
        Assert.Contains("Title: Выбери вечеринку", screen);
        Assert.Contains("Start: Начать", screen);

        // Switching back and forth stays quick: each text listens for the change once.
        var watch = Stopwatch.StartNew();
        // Eleven round trips make 22 switches, all within five seconds.
        for (int i = 0; i < 11; i++) Run("click en", "click ru");
        Assert.InRange(watch.Elapsed.TotalSeconds, 0, 5);

        // The next start of the player sees the language, the points and the unlocked level.
        var start = new ProcessStartInfo("dotnet", "exec \"" + typeof(Program).Assembly.Location + "\"")
            { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        var player = Process.Start(start);
        player.StandardInput.WriteLine("show");
        player.StandardInput.Close();
        string next = player.StandardOutput.ReadToEnd();
        player.WaitForExit();
        Assert.Contains("Language: ru", next);
        Assert.Contains("LevelName: Парк", next);
        // 900 is what the first run left after its cheats and unlock, and Park plus Beach give two
        // unlocked buttons.
        Assert.Contains("FunPoints: 900", next);
        Assert.Equal(2, Count(next, @"UnlockedLevel\(Clone\)"));
    }

    [Fact]
    public void ResetKeepsFunPointsAndCheatAddsFiveHundred()
    {
        SnakeConstants.addAvailableLevel("Beach");
        SnakeConstants.addMagnetCount();
        Program.Start("Menu");
        // Cheat adds 500, so 900 + 500 = 1400; Reset keeps those points but drops the magnet and
        // Beach, leaving one unlocked button.
        Run("click Cheat", "click Reset", "wait 1");
        Assert.Equal(1400, SnakeConstants.getFunPoints());
        Assert.Equal(0, SnakeConstants.magnetCount());
        Assert.Equal(1, Count(Show(), @"UnlockedLevel\(Clone\)"));
    }

    [Fact]
    public void EscapeClosesAPopupElseOpensTheExitPanelWhoseYesQuits()
    {
        Program.Start("Menu");
        // This escape only closes the unlock error popup; the exit panel opens on an escape with
        // no popup open.
        Run("click 2", "click Unlock", "press escape");
        Assert.DoesNotContain("UnlockErrorText", Show());
        Assert.DoesNotContain("ExitQuestion", Show());

        Run("press escape");
        Assert.Contains("ExitQuestion: Leave the party?", Show());
        Run("press escape");
        Assert.DoesNotContain("ExitQuestion", Show());

        // No closes the panel just as a second escape does, while Yes asks the engine to quit.
        Run("press escape", "click No");
        Assert.DoesNotContain("ExitQuestion", Show());
        Run("press escape", "click Yes");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void MenuEffectsRunFpsLabelLightCycleAndClickSound()
    {
        Program.Start("Menu");
        Light light = Find<Light>("GlobalLight");
        Color before = light.color;
        // Two seconds let the light cycle change the color, and the Cheat click plays its sound.
        Run("click Cheat", "wait 2");
        Assert.NotEqual(before, light.color);
        Assert.True(Find<AudioSource>("Cheat").isPlaying);
        // A 20 ms frame gives 1000 / 20 = 50 fps in the label.
        Assert.Contains("GUI: 20.0 ms (50 fps)", Show());
        Assert.Equal(0, Engine.Errors);
    }
}
