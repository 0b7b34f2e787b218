/*
 * Plays the main menu and the game scene through the Session base, whose Run takes commands such
 * as click, press, hold, go, wait and set and returns their printed output as one string. Each
 * test checks one job by that output and by the state it leaves: objects found by name, Clock's
 * time and day, Stat's money, health and items, and Unity's Time and Cursor settings. Waits are
 * seconds of play, so times of day follow from the clock multiplier of 150, which the sleep test
 * reads back. Where a test needs a second fresh start, it loads the scene itself before the next
 * Run.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>One test for each job of the main menu scene.</summary>
public class MenuJobTests : Session
{
    /// <summary>
    /// Every test of this class starts in MainMenu instead of the scene that Session's
    /// parameterless constructor opens.
    /// </summary>
    public MenuJobTests() : base("MainMenu")
    {
    }

    [Fact]
    public void MainMenuPlayLoadsTheGameAndQuitEndsTheRun()
    {
        Assert.Contains("scene MainGame", Run("click Play"));
        // The Play click has left the menu, so the menu is loaded again to try Quit from a fresh
        // start.
        SceneManager.LoadScene("MainMenu");
        // Play comes after Quit so that no MainGame line proves Quit ended the run before the
        // later command could act.
        var output = Run("click Quit", "click Play");
        Assert.Contains("application quit", output);
        Assert.DoesNotContain("scene MainGame", output);
    }

    [Fact]
    public void SettingsSetTheMixerVolumeAndTheQuality()
    {
        // The volume reaches the mixer unchanged as -20, and index 2 becomes the quality level.
        var output = Run("set Volume -20", "set Quality 2");
        Assert.Contains("mixer volume = -20", output);
        Assert.Contains("quality level 2", output);
    }
}

/// <summary>One test for each job of the game scene.</summary>
public class JobTests : Session
{
    [Fact]
    public void EscapePausesAndResumesAndThePanelLeadsToTheMenuAndQuits()
    {
        // The clock is read right after the pause, and a one-second wait must leave it exactly
        // there, so timeScale 0 stops game time as well.
        Run("press escape");
        var paused = Clock.currentTime;
        Run("wait 1");
        Assert.True(Shown("PausePanel"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.Equal(paused, Clock.currentTime);
        // After Resume, the same one-second wait must move the clock on.
        Run("click Resume", "wait 1");
        Assert.False(Shown("PausePanel"));
        Assert.True(Clock.currentTime > paused);
        // Menu from the pause loads MainMenu, so MainGame is loaded again to try Quit from a
        // second pause.
        Assert.Contains("scene MainMenu", Run("press escape", "click Menu"));
        SceneManager.LoadScene("MainGame");
        Assert.Contains("application quit", Run("press escape", "click Quit"));
    }

    [Fact]
    public void WasdWalksSpaceJumpsAndFootstepsSoundWhileAKeyIsHeld()
    {
        var start = Player.transform.position;
        // Six units in half a second is a walk speed of 12 per second along z, and the last
        // argument of Assert.Equal rounds both values to one decimal place.
        var output = Run("hold w 0.5");
        Assert.Equal(start.z + 6, Player.transform.position.z, 1);
        // The start of the footsteps must be logged before their stop: a missing start gives -1
        // and falls below the range, and a missing stop makes the upper bound -1.
        Assert.InRange(output.IndexOf("+Footsteps"), 0, output.IndexOf("-Footsteps"));
        // A tenth of a second after the jump the player is more than one unit up, and a further
        // second brings it back to its start height.
        Run("press space", "wait 0.1");
        Assert.True(Player.transform.position.y > start.y + 1);
        Run("wait 1");
        Assert.Equal(start.y, Player.transform.position.y, 1);
    }

    [Fact]
    public void TheClockLightsTheLampAndCricketsAtEightAndTurnsTheDayAtMidnight()
    {
        var lamp = Find<StreetLight>("Street Lamp").lamp;
        var sounds = Find<environmentalSound>("Environment Sounds");
        Assert.Equal("09:00", Clock.currentTime.ToString("HH:mm"));
        // 265 seconds at 150 times are 39,750 game seconds, or 11 h 2 min 30 s, so 09:00 becomes
        // 20:02 and the eight o'clock switch has passed.
        Run("wait 265");
        Assert.Equal("20:02", Clock.currentTime.ToString("HH:mm"));
        Assert.True(lamp.activeSelf);
        Assert.True(sounds.cricket.activeSelf);
        // 96 more seconds add 14,400 game seconds, four hours, taking 20:02 to 00:02, so midnight
        // has set day 1 and printed Monday.
        Assert.Contains("DayText: Monday", Run("wait 96"));
        Assert.Equal(1, Clock.dayCounter);
    }

    [Fact]
    public void OnTestDayEAtTheBedSleepsUntilEightOnMonday()
    {
        // At 28 frames a second, a frame of sleep is six game minutes: 20:00 to 08:00 fall between frames.
        Application.targetFrameRate = 28;
        // On the test day the bed sleeps at once at 09:00, with no evening rule.
        Run("go Bed", "press e");
        Assert.False(Player.activeSelf);
        Assert.True(Shown("SleepScreen"));
        Assert.Equal(10000f, Clock.timeMultiplier);
        // At 10,000 times, nine seconds are 25 game hours, which is enough to reach the next 08:00
        // from any hour, so the wake must stop the fast clock at eight.
        Run("wait 9");
        Assert.True(Player.activeSelf);
        Assert.True(Shown("UI"));
        Assert.False(Shown("SleepScreen"));
        // Waking gives day 1 at hour 8 and brings the multiplier back to 150, and the tutorial
        // intro stays hidden after the night.
        Assert.Equal((1, 8), (Clock.dayCounter, Clock.currentTime.Hour));
        Assert.Equal(150f, Clock.timeMultiplier);
        Assert.False(Shown("Intro"));
        var sounds = Find<environmentalSound>("Environment Sounds");
        Assert.Equal((false, false, true), (Find<StreetLight>("Street Lamp").lamp.activeSelf, sounds.cricket.activeSelf, sounds.birds.activeSelf));
    }

    [Fact]
    public void EachDoorPutsThePlayerAtItsTpLocAndIsOutsideFollows()
    {
        // Each pair is an entry and its exit, and the player goes through both ways.
        foreach (var (enter, exit) in new[] { ("EnterDorm", "ExitDorm"), ("EnterFacc", "ExitFacc"), ("EnterFacc2", "ExitFacc2"), ("EnterCanteen", "ExitCanteen"), ("EnterCanteen2", "ExitCanteen2") })
        {
            Run("go " + enter);
            // Standing at a door shows the prompt while the player still counts as outside.
            Assert.StartsWith("Press \"E\" to enter", Find<TextMeshProUGUI>("PressText").text);
            Assert.True(Stat.isOutside);
            // The 0.1-second wait lets the move take effect, and only one axis of each spot is
            // compared, to one decimal place.
            Run("press e", "wait 0.1");
            Assert.Equal(GameObject.Find(exit).transform.position.y, Player.transform.position.y, 1);
            Assert.False(Stat.isOutside);
            Run("press e", "wait 0.1");
            Assert.Equal(GameObject.Find(enter).transform.position.x, Player.transform.position.x, 1);
            Assert.True(Stat.isOutside);
        }
    }

    [Fact]
    public void EAtTheShopOpensItsMenuWhoseButtonsBuyAndTheCanteenEnteredGetsTheShop()
    {
        Run("go Shop", "press e");
        Assert.True(Shown("ShopMenu"));
        // Food takes the whole starting balance, since the money is 0 after one purchase, so the
        // Water button is off and the refused click is reported.
        Run("click Food");
        Assert.Equal((0, 1), (Stat.currentMoney, Stat.food));
        Assert.Contains("error: no interactable button on 'Water'", Run("click Water"));
        Run("press e");
        Assert.False(Shown("ShopMenu"));
        // Entering by the second canteen door moves the shop object to the asserted position.
        Run("go EnterCanteen2", "press e", "wait 0.1");
        Assert.Equal(new Vector3(8.5f, 15004f, 20f), GameObject.Find("Shop").transform.position);
    }

    [Fact]
    public void TheInventoryUsesFoodToHealUpToAHundred()
    {
        // A food item is bought first so the inventory has one to use.
        Run("go Shop", "press e", "click Food", "press e");
        // From the 08:00 wake, 96 seconds at 150 times are four game hours, reaching noon, which
        // on Monday leaves health at 65 and gives the food 35 to heal.
        SleepUntil(1);
        Run("wait 96");
        Assert.Equal(65, Stat.health);
        Run("press i");
        Assert.True(Shown("Inventory"));
        // Food raises health to the cap of 100, uses the item, updates the text and the bar (1 is
        // full) and closes the inventory.
        var output = Run("click UseFood");
        Assert.Equal((100, 0), (Stat.health, Stat.food));
        Assert.Contains("HealthText: 100", output);
        Assert.False(Shown("Inventory"));
        Assert.Equal(1f, Find<HealthManager>("HealthManager").healthBar.fillAmount);
    }

    [Fact]
    public void TheTutorialStartsAndEachIntroColStartsItsNextPart()
    {
        Assert.Contains("welcome to the tutorial", Find<TextMeshProUGUI>("SubtitleText").text);
        // Each collider, walked into in order, raises introCounter by one to 5, and the combined
        // output must hold a line from each part.
        var output = Run("go IntroCol", "go IntroCol2", "go IntroCol3", "go IntroCol4", "go IntroCol5");
        Assert.Equal(5, Stat.introCounter);
        foreach (var part in new[] { "visit canteen", "faculty building", "Take a right turn", "next 2 intersections", "Rovinjska" })
        {
            Assert.Contains(part, output);
        }
    }

    [Fact]
    public void PassingEachSubjectOpensTheNextAndAllFiveShowTheEndCredits()
    {
        Run("go EnterFacc2", "press e", "wait 0.1");
        Assert.Equal(new Vector3(-5.500002f, 12038f, -86f), GameObject.Find("Classroom").transform.position);
        Run("go Classroom");
        foreach (var quiz in new[] { "Prog1", "BP1", "ENG1", "PI1", "CN1" })
        {
            // For each subject, o reopens the exams, e starts the next quiz and two Option1 clicks
            // answer both questions, and backspace then closes the result.
            var output = Run("press o", "press e", "click Option1", "click Option1");
            Assert.Contains("+" + quiz, output);
            Assert.Contains("you have passed the test", output);
            // The end credits appear only after the fifth subject, CN1.
            Assert.Equal(quiz == "CN1", Shown("EndCredits"));
            Run("press backspace");
        }
        Assert.True(Find<Classroom>("Classroom").isCNDone);
        Assert.True(Shown("EndCredits"));
    }

    [Fact]
    public void OnMondayEAtThePcShowsTheIntroAndSpaceStartsTheGameASecondLater()
    {
        SleepUntil(1);
        Assert.Contains("MinigameIntroText: This minigame is called basketboll", Run("go PC", "press e"));
        // The game begins about a second after space: hidden at 0.9 s and shown by 1.1 s, with the
        // player and the main UI hidden.
        Run("press space", "wait 0.9");
        Assert.False(Shown("BBPlayer"));
        Run("wait 0.2");
        Assert.True(Shown("BBPlayer"));
        Assert.False(Player.activeSelf);
        Assert.False(Shown("UI"));
    }

    [Fact]
    public void ABasketScoresTwoAndTheClockPaysByScore()
    {
        StartMinigame(1);
        // Holding space for 0.2 s shoots, and the basket adds 2 to the score.
        Assert.Contains("BBScore: Score: 2", Run("hold space 0.2", "wait 1"));
        // At the end of the 60-second round the pay is added and the quit panel shows, and
        // backspace returns to the player with timeScale 1.
        Run("wait 60");
        Assert.Equal(20, Stat.currentMoney);
        Assert.True(Shown("BBQuit"));
        Run("press backspace");
        Assert.True(Player.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("BBminigame"));
    }

    [Fact]
    public void AShotTargetScoresAndMovesIntoTheBounds()
    {
        StartMinigame(2);
        // One click hits Target1, scores 1 and moves the target to within 8 units of the bounds
        // object in x and 2 units in y.
        Assert.Contains("ATScore: Score: 1", Run("press mouse0"));
        var target = GameObject.Find("Target1").transform.position;
        var bounds = GameObject.Find("ATTargetBounds").transform.position;
        Assert.InRange(target.x, bounds.x - 8, bounds.x + 8);
        Assert.InRange(target.y, bounds.y - 2, bounds.y + 2);
        // A forward.x of 0.5 is sin 30°, so the shooter has turned 30 degrees, and the next shot
        // must leave the score at 1.
        Run("mouse 30 0");
        Assert.Equal(0.5f, GameObject.Find("ATPlayer").transform.forward.x, 2);
        Run("press mouse0", "wait 60");
        Assert.Equal("Score: 1", Find<UnityEngine.UI.Text>("ATScore").text);
        Assert.True(Shown("ATQuit"));
        Run("press backspace");
        Assert.True(Player.activeSelf);
    }

    [Fact]
    public void TheRunnerHitsTheObstacleAndIsPaidByDistance()
    {
        StartMinigame(3);
        // Within six seconds the runner meets the obstacle, which ends the round at a score of 299
        // and pays.
        var output = Run("wait 6");
        Assert.Contains("Score: 299", output);
        var runner = GameObject.Find("ERPlayer").transform.position;
        // The camera follows 2 units up and 5 units behind.
        Assert.Equal(runner + new Vector3(0, 2, -5), GameObject.Find("ERCamera").transform.position);
        Assert.True(Shown("ERQuit"));
        Assert.Equal(20, Stat.currentMoney);
        Run("press backspace");
        Assert.True(Player.activeSelf);
        // Unity's default physics step is 0.02 s, and quitting must leave it there.
        Assert.Equal(0.02f, Time.fixedDeltaTime);
    }

    [Fact]
    public void TheParkourCourseTimesTheRunShowsQuestionsAndPaysAtTheEnd()
    {
        StartMinigame(4);
        Assert.True(Shown("POminigame"));
        // Two seconds forward reach the first question trigger, whose text object is logged.
        Assert.Contains("QnA1Text", Run("hold w 2.2"));
        // Half a second right and 1.5 s of waiting must end at Checkpoint2's exact position, which
        // shows a respawn there.
        Run("hold d 0.5", "wait 1.5");
        Assert.Equal(GameObject.Find("Checkpoint2").transform.position, GameObject.Find("POPlayer").transform.position);
        // The rest of the course finishes with a timer under a minute, the quit panel and money of
        // 55.
        var output = Run("hold w 3.5");
        Assert.Contains("POTimer: Time: 0:", output);
        Assert.True(Shown("POQuit"));
        Assert.Equal(55, Stat.currentMoney);
        Run("press backspace");
        Assert.False(Shown("POminigame"));
        Assert.True(Player.activeSelf);
        // A new round starts with the timer back at 0:0.
        Assert.Contains("POTimer: Time: 0:0", StartRound());
        // Dropping POPlayer to y -20 must respawn it at Checkpoint1, so the new round has reset
        // the checkpoint it reached before.
        GameObject.Find("POPlayer").transform.position = new Vector3(4040, -20, 0);
        Run("wait 0.1");
        Assert.Equal(GameObject.Find("Checkpoint1").transform.position, GameObject.Find("POPlayer").transform.position);
    }

    [Fact]
    public void Cube1StartsTheCarsWhichWaitTenSecondsAtTheirCrossingAndCube2StopsThem()
    {
        // Cube1 starts the cars, and after six seconds CAR1 stands at its crossing, z 589 to 590.
        Run("go Cube1", "wait 6");
        var car = GameObject.Find("CAR1").transform;
        Assert.InRange(car.position.z, 589, 590);
        // It is still there 14 s in and past z 600 by 16 s, which fits a ten-second stop.
        Run("wait 8");
        Assert.InRange(car.position.z, 589, 590);
        Run("wait 2");
        Assert.True(car.position.z > 600);
        Run("go Cube2");
        Assert.False(Shown("Traffic Controller"));
    }

    [Fact]
    public void TheWalkersWalkTheirBeats()
    {
        Run("press l");
        // Each beat gives a walker, the axis it walks (0 for x, 2 for z) and its end points, and
        // the check allows one unit beyond them.
        var beats = new (string Name, int Axis, float Min, float Max)[] { ("NPC1", 0, 596, 680), ("NPC3", 2, 4, 94), ("NPC10", 2, 703, 903) };
        var starts = new Vector3[beats.Length];
        for (int i = 0; i < beats.Length; i++)
        {
            starts[i] = GameObject.Find(beats[i].Name).transform.position;
        }
        // Forty seconds must move each walker from its start while keeping it on its beat.
        Run("wait 40");
        for (int i = 0; i < beats.Length; i++)
        {
            var position = GameObject.Find(beats[i].Name).transform.position;
            Assert.NotEqual(starts[i], position);
            Assert.InRange(beats[i].Axis == 0 ? position.x : position.z, beats[i].Min - 1, beats[i].Max + 1);
        }
    }
}
