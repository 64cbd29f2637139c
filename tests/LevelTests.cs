using System.Linq;
using UnityEngine;
using Xunit;
using Dir = InputStacking.Direction;

public class LevelTests : GameTest
{
    static State Line { get { return Find<State>("Snake"); } }
    static PartyFloor Floor { get { return Find<PartyFloor>("PartyFloor"); } }
    static Spawner Spawner { get { return Find<Spawner>("Spawner"); } }
    static SnakeElement Head { get { return Line.head.GetComponent<SnakeElement>(); } }

    // A later start: the tutorial has been seen.
    static void Play(string level)
    {
        // The call is made only for its effect; its result is dropped.
        SnakeConstants.isFirstTime();
        Program.Start(level);
    }

    // Puts a dancer on the floor as Spawner does, at a chosen cell.
    static GameObject Loot(GameObject prefab, int x, int y)
    {
        // The same x and y go to the position and to spawnLoot, so the object's place and the
        // floor cell it is registered on agree.
        GameObject loot = Object.Instantiate(prefab, new Vector3(x, y, 0), prefab.transform.rotation);
        loot.GetComponent<SnakeElement>().enabled = false;
        Floor.spawnLoot(loot, x, y);
        return loot;
    }

    // Eight dancers in a column up from the start cells, run into the wall: a respawn is offered.
    static void LongLineDies()
    {
        Play("Park");
        // y runs from 4 to 9, giving six dancers; with the line's two starting elements that makes
        // the eight. Park has a wall at (2, 12), so 3.7 seconds of moving straight up cover eating
        // them all and then hitting it.
        for (int y = 4; y < 10; y++) Loot(Spawner.commonLootPrefab, 2, y);
        Run("wait 3.7");
    }

    [Fact]
    public void StartingAnUnlockedLevelLoadsItsSceneWithItsMap()
    {
        SnakeConstants.addAvailableLevel("Roof");
        Program.Start("Menu");
        // The short wait lets a frame end, because a requested scene is swapped in only then.
        Run("click 4", "click Start", "wait 0.02");
        Assert.Equal("Roof", Engine.SceneName);
        // This keeps the last 18 rows of the screen dump and turns every character but # into a
        // dot. Only the walls are then compared with the map file, row by row.
        string[] floor = Show().Split('\n').TakeLast(18).Select(r => new string(r.Select(c => c == '#' ? '#' : '.').ToArray())).ToArray();
        Assert.Equal(System.IO.File.ReadAllLines(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Maps", "Roof.txt")), floor);
    }

    [Fact]
    public void KeysAndSwipesSteerReversalsAreIgnoredAndTheTailTurnsWhereTheHeadDid()
    {
        Play("Space");
        // After 0.4 s the head has turned right at (2, 3), and that cell now carries the turn for
        // the elements behind it.
        Run("press right", "wait 0.4");
        Assert.Equal(Dir.RIGHT, Head.currDirection);
        Assert.Equal(Dir.RIGHT, Floor.getCell(2, 3).turnSign);

        // Left while moving right is a reversal, so the head keeps going right. By now the tail
        // has reached (2, 3), turned right while staying at y 3, and the cell's sign is cleared.
        Run("press left", "wait 0.4");
        Assert.Equal(Dir.RIGHT, Head.currDirection);
        Assert.Equal(Dir.RIGHT, Line.tail.GetComponent<SnakeElement>().currDirection);
        Assert.Equal(3f, Line.tail.GetComponent<SnakeElement>().targetY);
        Assert.Equal(Dir.NONE, Floor.getCell(2, 3).turnSign);

        // A swipe is given as an x and y offset. Down after up is again a reversal, and (-100, 5),
        // mostly horizontal, reads as left.
        Run("swipe 0 100", "wait 0.4");
        Assert.Equal(Dir.UP, Head.currDirection);
        Run("swipe 0 -100", "wait 0.4");
        Assert.Equal(Dir.UP, Head.currDirection);
        Run("swipe -100 5", "wait 0.4");
        Assert.Equal(Dir.LEFT, Head.currDirection);
    }

    [Fact]
    public void TheHeadPicksUpDancersWhoScoreEveryFiveSeconds()
    {
        Play("Space");
        GameObject dancer = Loot(Spawner.commonLootPrefab, 2, 4);
        // The dancer sits at (2, 4), right above the line. After 0.7 s it has left the floor's
        // loot list, joined the line, and the Length text shows the new count.
        Run("wait 0.7");
        Assert.Contains(dancer, Line.elements);
        Assert.Equal(Line.elements.Count.ToString(), Find<UnityEngine.UI.Text>("Length").text);
        Assert.DoesNotContain(dancer, Floor.getLootList());
        Assert.Contains("@", Show());

        // Right, down, left, up, one second each, keeps the line circling on a small square
        // instead of running into an edge. 0.7 plus 4.4 seconds passes the first five-second
        // scoring mark.
        Run("press right", "wait 1", "press down", "wait 1", "press left", "wait 1", "press up", "wait 1.4");
        Assert.True(Line.score >= 1);
        string screen = Show();
        Assert.Contains("FloatingText(Clone): +1", screen);
        Assert.Contains("Score: " + Line.score, screen);
        // The expected rate is every element but one divided by 5 in integer division, so a line
        // of 6 shows 1.
        Assert.Contains("ScorePerSec: " + (Line.elements.Count - 1) / 5, screen);
        // The floating texts are collected now and checked 1.3 seconds later. By then each must be
        // destroyed, which shows as == null on the destroyed object.
        GameObject[] texts = Engine.Objects.Where(g => g.name == "FloatingText(Clone)").ToArray();
        Run("wait 1.3");
        Assert.All(texts, t => Assert.True(t == null));
    }

    [Fact]
    public void DancersLandOnlyOnFreeCells()
    {
        Play("Park");
        Run("wait 0.7");
        // Forty random spawn attempts. Each dancer that landed must be on a non-wall cell with no
        // line element recorded on it, and must be that cell's loot. More than 20 must land in
        // all.
        for (int i = 0; i < 40; i++) Spawner.spawnRandomLoot();
        foreach (GameObject loot in Floor.getLootList()) {
            FloorCell cell = Floor.getCell((int)loot.transform.position.x, (int)loot.transform.position.y);
            Assert.False(cell.wall);
            Assert.Null(cell.lastElementWasThere);
            Assert.Same(loot, cell.loot);
        }
        Assert.True(Floor.getLootList().Count > 20);
    }

    [Fact]
    public void BoughtHelpersComeToTheFloorOverTime()
    {
        SnakeConstants.addSummonerCount();
        Play("Space");
        // One helper was bought before the level. It counts as coming at the start, and after
        // about eight seconds of circling it has arrived as a Summoner object.
        Assert.Contains("SummonersComing: 1", Show());
        Run("press right", "wait 1", "press down", "wait 1", "press left", "wait 1", "press up", "wait 4");
        Assert.Contains("SummonersComing: 0", Show());
        Assert.Contains("SummonersBought: /1", Show());
        Assert.Contains(Engine.Objects, g => g.name == "Summoner(Clone)");
    }

    [Fact]
    public void EatenHelpersCallPullOrSummonDancersWithAFlash()
    {
        Play("Space");
        GameObject far = Loot(Spawner.commonLootPrefab, 8, 12);
        Loot(Spawner.callerLootPrefab, 2, 4);
        Run("wait 0.7");
        // Eating the caller at (2, 4) lights the head's light above intensity 2 and takes the far
        // dancer at (8, 12) off the floor. Two seconds later that dancer has joined the line.
        Assert.True(Find<Light>("HeadLight").intensity > 2);
        Assert.DoesNotContain(far, Floor.getLootList());
        Run("wait 2");
        Assert.Contains(far, Line.elements);

        // The line dies while the called dancer is on its way: it does not arrive.
        Play("Space");
        Loot(Spawner.commonLootPrefab, 8, 12);
        Loot(Spawner.callerLootPrefab, 2, 4);
        int errors = Engine.Errors;
        // Pressing left sends the line off the floor's edge before the called dancer arrives. The
        // error count must stay as it was, so the dancer's journey ends quietly.
        Run("wait 0.7", "press left", "wait 2");
        Assert.True(Line.stoped);
        Assert.Equal(errors, Engine.Errors);

        Play("Space");
        GameObject near = Loot(Spawner.commonLootPrefab, 4, 5);
        far = Loot(Spawner.commonLootPrefab, 8, 12);
        Loot(Spawner.magnetLootPrefab, 2, 4);
        // The magnet pulls in the near dancer at (4, 5) but not the one at (8, 12).
        Run("wait 2.7");
        Assert.Contains(near, Line.elements);
        Assert.DoesNotContain(far, Line.elements);

        Play("Space");
        // The summoner eaten at (2, 4) puts new dancers on the floor.
        Loot(Spawner.summonerLootPrefab, 2, 4);
        Run("wait 0.7");
        Assert.InRange(Floor.getLootList().Count, 2, 3); // one may land where the head goes next
    }

    [Theory]
    [InlineData("Park", 0, "wait 0.1")]                                      // the wall at (2, 12)
    [InlineData("Space", 0, "press left")]                                   // the floor's edge
    [InlineData("Space", 3, "wait 1.4|press right|wait 0.34|press down|wait 0.34|press left")] // itself
    public void DeathStopsTheLineAndAddsTheScoreOnce(string level, int dancers, string keys)
    {
        Play(level);
        for (int y = 4; y < 4 + dancers; y++) Loot(Spawner.commonLootPrefab, 2, y);
        // The score is set to 7 so that adding it shows in the fun points, checked as 907 below.
        Line.score = 7;
        // The keys come '|'-separated. In the last case the line of five turns right, down and
        // left, bringing the head back into its own body.
        Run(keys.Split('|'));
        Run("wait 4");
        Assert.True(Line.stoped);
        Assert.Contains("LoseText: The party is over", Show());
        // On death the Level object's audio plays and the Spawner's stops.
        Assert.True(Find<AudioSource>("Level").isPlaying);
        Assert.False(Find<AudioSource>("Spawner").isPlaying);
        Assert.Equal(907, SnakeConstants.getFunPoints());
        // Calling finalDie again must leave the fun points unchanged: the score is added only
        // once.
        Find<MoveSnake>("Level").finalDie();
        Assert.Equal(907, SnakeConstants.getFunPoints());
    }

    [Fact]
    public void AFinishedAdTakesFiveOffTheFrontAndTheLineGoesOnUntilItsSecondDeath()
    {
        LongLineDies();
        Assert.Contains("RespawnPanelText: Dance on?", Show());
        int length = Line.elements.Count;
        Run("click Watch");
        // While the ad is playing, the Level object cannot be found.
        Assert.Null(GameObject.Find("Level"));
        Run("ad finished");
        Assert.Equal(length - 5, Line.elements.Count);
        Assert.True(Find<AudioSource>("Spawner").isPlaying);
        // The respawned line is still stopped 3.5 seconds after the ad and moving by 4.1 seconds.
        // It then runs into the wall again, and the second death brings no further offer.
        Run("wait 3.5");
        Assert.True(Line.stoped);
        Run("wait 0.6");
        Assert.False(Line.stoped);
        Run("wait 3");
        Assert.Contains("LoseText: The party is over", Show());
        Assert.DoesNotContain("RespawnPanelText", Show());
    }

    [Fact]
    public void AfterRunningIntoItsOwnTurnTheRespawnedLineStillTurnsThere()
    {
        Play("Space");
        for (int y = 4; y < 12; y++) Loot(Spawner.commonLootPrefab, 2, y);
        // Ten elements in all. The presses send the head right, up, left and down until it runs
        // into the part of the line that turned at its own turn cell.
        Run("wait 3.1", "press right", "wait 0.34", "wait 0.34", "press up", "wait 0.34",
            "press left", "wait 0.34", "wait 0.34", "press down", "wait 0.34");
        Assert.Contains("RespawnPanelText: Dance on?", Show());
        int errors = Engine.Errors;
        // After the ad the line must move again without errors and keep turning where it turned
        // before, until it dies again.
        Run("click Watch", "ad finished", "wait 4.1");
        Assert.False(Line.stoped);
        Run("wait 6");
        Assert.Contains("LoseText: The party is over", Show());
        Assert.Equal(errors, Engine.Errors);
    }

    [Theory]
    [InlineData("click Watch", "ad skipped")]
    [InlineData("click Watch", "ad failed")]
    [InlineData("click Cancel", "wait 0.1")]
    [InlineData("wait 3", "wait 0.1")]
    public void ASkippedOrFailedAdCancelOrTheCountdownEndTheLine(string first, string then)
    {
        LongLineDies();
        Run(first, then);
        Assert.Contains("LoseText: The party is over", Show());
        Assert.DoesNotContain("RespawnPanelText", Show());
        // More than seven of the eight elements remain, since only a finished ad takes five off.
        Assert.True(Line.elements.Count > 7);
    }

    [Fact]
    public void WithNoAdsBoughtTheLineRespawnsWithoutAnAd()
    {
        SnakeConstants.unlockNoAds();
        LongLineDies();
        // With no ads bought, no ad panel appears. Respawn works directly, takes five off, and
        // leaves no ad for ad finished to report.
        Assert.DoesNotContain("RespawnPanelText", Show());
        int length = Line.elements.Count;
        Run("click Respawn");
        Assert.Equal(length - 5, Line.elements.Count);
        Assert.Equal("no ad is showing", Run("ad finished"));
        Run("wait 4.1");
        Assert.False(Line.stoped);
    }

    [Fact]
    public void AfterLosingRestartPlaysTheLevelAgainAndMenuGoesBack()
    {
        Play("Space");
        Run("press left", "wait 1.5");
        Assert.Contains("LoseText", Show());
        Run("click Restart");
        Assert.DoesNotContain("LoseText", Show());
        // Restart gives back a two-element line with a score of 0 that is not stopped, and an
        // empty floor.
        Assert.Equal((2, 0, false), (Line.elements.Count, Line.score, Line.stoped));
        Assert.Empty(Floor.getLootList());
        Assert.True(Find<AudioSource>("Spawner").isPlaying);
        Run("wait 0.5");
        // With no tutorial in the way, the head has moved up past y 3 within half a second.
        Assert.True(Line.head.transform.position.y > 3);

        Run("press left", "wait 1.5", "click Menu");
        Assert.Equal("Menu", Engine.SceneName);
    }

    [Fact]
    public void TheTutorialShowsOnTheFirstStartOnlyAndPlayStartsTheLine()
    {
        // Without Play's setup this is a first start. The tutorial shows, and the head waits at y
        // 2 until Play is clicked.
        Program.Start("Park");
        Run("wait 1");
        Assert.Contains("TutorialText", Show());
        Assert.Equal(2f, Line.head.transform.position.y);
        Run("click Play", "wait 0.5");
        Assert.DoesNotContain("TutorialText", Show());
        Assert.True(Line.head.transform.position.y > 3);

        // The second start shows no tutorial.
        Program.Start("Park");
        Assert.DoesNotContain("TutorialText", Show());
    }

    [Fact]
    public void FloorLightFadesLootBlinksWavesSpreadLightsFollowAndEffectsEnd()
    {
        Play("Space");
        Material cell = Floor.getCell(2, 3).GetComponent<Renderer>().material;
        Run("wait 0.1");
        // The cell at (2, 3) is lit as the head passes, and its colour changes over the next half
        // second.
        Color lit = cell.color;
        Run("wait 0.5");
        Assert.NotEqual(lit, cell.color);

        // A caller dancer's cell changes colour within 0.04 s.
        Loot(Spawner.callerLootPrefab, 2, 6);
        Material blink = Floor.getCell(2, 6).GetComponent<Renderer>().material;
        Color a = blink.color;
        Run("wait 0.04");
        Assert.NotEqual(a, blink.color);

        Vector3 head = Line.head.transform.position;
        Assert.Equal(head, GameObject.Find("HeadLight").transform.position);
        // The head light sits exactly on the head, and the spot sits 0.4 above it, compared to
        // three decimal places.
        Assert.Equal(head.y + 0.4f, GameObject.Find("Spot").transform.position.y, 3);

        // By 1.6 s the effects of the light wave have appeared. The cell at (9, 13) changes within
        // the next second, and every effect is destroyed by then.
        Run("wait 0.8");
        Material corner = Floor.getCell(9, 13).GetComponent<Renderer>().material;
        Color resting = corner.color;
        GameObject[] effects = Engine.Objects.Where(g => g.name == "Effect(Clone)").ToArray();
        Assert.NotEmpty(effects);
        Run("wait 1");
        Assert.NotEqual(resting, corner.color);
        Assert.All(effects, e => Assert.True(e == null));

        // A cell lit by hand is still changing between 0.6 and 0.9 s. The whole test must log no
        // errors.
        Floor.lightCell(8, 12, new Color(1, 1, 1));
        cell = Floor.getCell(8, 12).GetComponent<Renderer>().material;
        Run("wait 0.6");
        lit = cell.color;
        Run("wait 0.3");
        Assert.NotEqual(lit, cell.color); // still fading after half its time
        Assert.Equal(0, Engine.Errors);
    }
}
