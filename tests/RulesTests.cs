/*
 * Checks the stored game state and the language table directly, without a scene. The
 * SnakeConstants tests add points, levels, helpers and flags, then read them back or reset them.
 * The I18n test counts how often the language event fires.
 */
using System.Linq;
using Xunit;

public class SnakeConstantsTests : GameTest
{
    [Fact]
    public void FunPointsStartAt900AndAddUp()
    {
        Assert.Equal(900, SnakeConstants.getFunPoints());
        SnakeConstants.addFunPoints(250);
        SnakeConstants.addFunPoints(-100);
        // Additions may be negative: 900 + 250 − 100 = 1050.
        Assert.Equal(1050, SnakeConstants.getFunPoints());
    }

    [Fact]
    public void DefaultLevelIsAlwaysThereAndAddedLevelsAreKept()
    {
        Assert.Contains("Park", SnakeConstants.levelsAvailable());
        SnakeConstants.addAvailableLevel("Beach");
        SnakeConstants.addAvailableLevel("Club");
        // Assert.Subset takes the superset first, so the three names must all be among the
        // available levels.
        Assert.Subset(SnakeConstants.levelsAvailable(), new[] { "Park", "Beach", "Club" }.ToHashSet());
        // Park stays available after resetLevels, while added levels go.
        SnakeConstants.resetLevels();
        Assert.Contains("Park", SnakeConstants.levelsAvailable());
        Assert.DoesNotContain("Beach", SnakeConstants.levelsAvailable());
    }

    [Fact]
    public void ResetClearsProgressButKeepsFunPointsAndLanguage()
    {
        SnakeConstants.addFunPoints(100);
        SnakeConstants.setLanguage("ru");
        SnakeConstants.addMagnetCount();
        SnakeConstants.addSummonerCount();
        SnakeConstants.addCallerCount();
        SnakeConstants.addAvailableLevel("Beach");
        // This call uses up the first-time flag, so the true after reset shows that reset restores
        // it.
        SnakeConstants.isFirstTime();
        SnakeConstants.unlockNoAds();

        SnakeConstants.reset();

        Assert.Equal(0, SnakeConstants.magnetCount() + SnakeConstants.summonerCount() + SnakeConstants.callerCount());
        Assert.DoesNotContain("Beach", SnakeConstants.levelsAvailable());
        Assert.False(SnakeConstants.isNoAdsUnlocked());
        Assert.True(SnakeConstants.isFirstTime());
        // 900 + 100 = 1000 survives the reset, as does the language.
        Assert.Equal(1000, SnakeConstants.getFunPoints());
        Assert.Equal("ru", SnakeConstants.getLanguage());
    }

    [Fact]
    public void FirstTimeIsTrueOnce()
    {
        // Each call consumes the flag: true the first time, false after.
        Assert.True(SnakeConstants.isFirstTime());
        Assert.False(SnakeConstants.isFirstTime());
    }
}

public class I18nTests : GameTest
{
    [Fact]
    public void ChangeLanguageSwitchesTheTextsAndRunsTheEvent()
    {
        int runs = 0;
        I18n.languageChangedEvent.AddListener(() => runs++);
        I18n.changeLanguage("ru");
        // Each changeLanguage call fires the event once and swaps the Fields texts, so the counter
        // reads 1, then 2.
        Assert.Equal(("ru", "Магнит", 1), (I18n.GetLanguage(), I18n.Fields["magnet"], runs));
        I18n.changeLanguage("en");
        Assert.Equal(("en", "Magnet", 2), (I18n.GetLanguage(), I18n.Fields["magnet"], runs));
    }
}
