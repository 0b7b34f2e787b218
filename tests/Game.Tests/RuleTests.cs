/*
 * Checks the edges that the jobs rest on: each minigame's pay tiers, the quiz pass mark and
 * attempts, the shop and inventory limits, the timed events of the day, and the k, l and o keys.
 * The tier tests set a round's state directly, through plain fields or Scenes.Serialize, then
 * reset the money to 0 and let one short wait run the payout, so the money read afterwards is that
 * pass's pay alone. Times of day follow from the multiplier of 150, so a wait of n seconds is 150
 * n game seconds.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and edges that the jobs rest on.</summary>
public class RuleTests : Session
{
    /// <summary>The rounds' rule tests start the day's round at the PC without sleeping there.</summary>
    void StartRoundOn(int day)
    {
        // Setting the day picks the PC's minigame: days 1 to 4 give basketball, the aim trainer,
        // the runner and parkour in these tests.
        Clock.dayCounter = day;
        StartRound();
    }

    [Fact]
    public void BasketballPaysByScoreTier()
    {
        StartRoundOn(1);
        var controller = Find<BasketballController>("BBPlayer");
        // A score of 4 pays 5, 5 and 9 pay 10, 10 and 14 pay 20, and 15 pays 30, and only these
        // listed scores are checked.
        foreach (var (score, pay) in new[] { (4, 5), (5, 10), (9, 10), (10, 20), (14, 20), (15, 30) })
        {
            Find<Score>("Hoop").score = score;
            Stat.currentMoney = 0;
            // A zero timer that is running ends the round in the next frame, which pays by the
            // Hoop's score.
            controller.timeRemaining = 0;
            controller.timerIsRunning = true;
            Run("wait 0.005");
            Assert.Equal(pay, Stat.currentMoney);
        }
    }

    [Fact]
    public void ALooseBallComesBackToTheHandsOnlyWhenThePlayerReachesIt()
    {
        StartRoundOn(1);
        // Only the first shot scores, since the ball has not come back to the hands, so the score
        // stays 2.
        Run("hold space 0.2", "wait 1", "hold space 0.2", "wait 1");
        Assert.Equal(2, Find<Score>("Hoop").score);
        // Walking forward for 0.7 s reaches the ball, and the next shot makes it 4.
        Run("hold w 0.7", "hold space 0.2", "wait 1");
        Assert.Equal(4, Find<Score>("Hoop").score);
    }

    [Fact]
    public void AimTrainerPaysByScoreTier()
    {
        StartRoundOn(2);
        var shooter = Find<ATTargetShooter>("ATPlayer");
        // 29 pays nothing, 30 pays 5, 90 pays 10, 110 and 129 pay 20, 130 and 149 pay 30, and 150
        // pays 40.
        foreach (var (score, pay) in new[] { (29, 0), (30, 5), (90, 10), (110, 20), (129, 20), (130, 30), (149, 30), (150, 40) })
        {
            Scenes.Serialize(shooter, "score", score);
            Stat.currentMoney = 0;
            shooter.timeRemaining = 0;
            shooter.timerIsRunning = true;
            // timeScale is set back to 1 on each pass, so the wait runs the shooter's timer
            // whatever an earlier pass left.
            Time.timeScale = 1f;
            Run("wait 0.005");
            Assert.Equal(pay, Stat.currentMoney);
        }
    }

    [Fact]
    public void TheRunnerPaysByDistanceTierAtTheObstacle()
    {
        StartRoundOn(3);
        var runner = GameObject.Find("ERPlayer");
        var body = runner.GetComponent<Rigidbody>();
        // The runner's own movement is off, so only the test moves it.
        runner.GetComponent<ERMovment>().enabled = false;
        var origin = GameObject.Find("ERminigame").transform.position;
        var obstacle = GameObject.Find("Obstacle").transform;
        // 199, 799, 1099, 1499 and 1799 sit just under a tier edge and 200, 800, 1100, 1500 and
        // 1800 on one, paying 0, 5, 10, 20, 30 and 40 in turn.
        foreach (var (distance, pay) in new[] { (199, 0), (200, 5), (799, 5), (800, 10), (1099, 10), (1100, 20), (1499, 20), (1500, 30), (1799, 30), (1800, 40) })
        {
            body.velocity = Vector3.zero;
            // The runner is placed that far along z from the minigame's origin, with the obstacle
            // 1.05 units further on, and is held still for one 0.02 s physics step before the
            // money is reset.
            runner.transform.position = origin + new Vector3(0, 0.5f, distance);
            obstacle.position = origin + new Vector3(0, 1, distance + 1.05f);
            Run("wait 0.02");
            Stat.currentMoney = 0;
            // At 5 units a second the 0.05 s wait carries it 0.25 units toward the obstacle, whose
            // hit pays by distance.
            body.velocity = new Vector3(0, 0, 5);
            Run("wait 0.05");
            Assert.Equal(pay, Stat.currentMoney);
        }
    }

    [Fact]
    public void DAndAPushTheRunnerSideways()
    {
        StartRoundOn(3);
        var body = GameObject.Find("ERPlayer").GetComponent<Rigidbody>();
        // Even 0.01 s of d gives a positive sideways velocity, and 0.02 s of a reverses it.
        Run("hold d 0.01");
        Assert.True(body.velocity.x > 0);
        Run("hold a 0.02");
        Assert.True(body.velocity.x < 0);
    }

    [Fact]
    public void TheRunnerReachingTheEndTriggerShowsTheLevelCompletePanel()
    {
        StartRoundOn(3);
        // Placed 10 units before EREnd and 1.5 units lower, the runner reaches the end trigger
        // within 1.5 s.
        GameObject.Find("ERPlayer").transform.position = GameObject.Find("EREnd").transform.position - new Vector3(0, 1.5f, 10);
        Assert.Contains("LevelCompleteText: Level complete!", Run("wait 1.5"));
    }

    [Fact]
    public void ParkourPaysByFinishingTimeTier()
    {
        StartRoundOn(4);
        var body = GameObject.Find("POPlayer");
        var stats = body.GetComponent<POStats>();
        var end = GameObject.Find("End").transform.position;
        // 0:54 pays 40, 0:57 and 1:09 pay 30, 1:24 pays 20, 1:39 pays 10, and 1:45 and 2:00 pay 5.
        foreach (var (minutes, seconds, pay) in new[] { (0f, 54f, 40), (0f, 57f, 30), (1f, 9f, 30), (1f, 24f, 20), (1f, 39f, 10), (1f, 45f, 5), (2f, 0f, 5) })
        {
            Scenes.Serialize(stats, "minutes", minutes);
            Scenes.Serialize(stats, "timer", seconds);
            Scenes.Serialize(stats, "startTime", true);
            Stat.currentMoney = 0;
            // With the timer fields and the running flag set, the player starts 3 units before End
            // and walks into it, so the finish is taken at the chosen time.
            body.transform.position = end - new Vector3(0, 0, 3);
            Run("hold w 0.5");
            Assert.Equal(pay, Stat.currentMoney);
        }
    }

    [Fact]
    public void HalfTheAnswersPassAndAFailClearsTheSubjectsAndMovesToTheNextAttempt()
    {
        var classroom = Find<Classroom>("Classroom");
        // One right and one wrong answer give 50%, which passes and marks Prog done.
        Assert.Contains("50% and you have passed", Run("go Classroom", "press e", "click Option1", "click Option2"));
        Assert.True(classroom.isProgDone);
        // After a pass, the next quiz is the next subject, BP1.
        Assert.Contains("+BP1", Run("press backspace", "press o", "press e"));
        // Two wrong answers give 0%, which fails and clears isProgDone.
        Assert.Contains("0% and you have failed", Run("click Option2", "click Option2"));
        Assert.False(classroom.isProgDone);
        // After the fail, the next quiz is Prog's second attempt.
        Assert.Contains("+Prog2", Run("press backspace", "press o", "press e"));
    }

    [Fact]
    public void TheThirdFailShowsTheRestartPanelAndRetryGivesARunningGame()
    {
        Run("go Classroom");
        for (int attempt = 1; attempt <= 3; attempt++)
        {
            Run("press o", "press e", "click Option2", "click Option2");
            // Only the third failed attempt shows the restart panel, and it leaves timeScale at 0.
            Assert.Equal(attempt == 3, Shown("RestartPanel"));
            Run("press backspace");
        }
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("scene MainGame", Run("click Retry"));
        // The clock is looked up again in the reloaded scene, and a second's wait must advance it,
        // so play runs again.
        var clock = Find<TimeController>("Time Controller");
        var retried = clock.currentTime;
        Run("wait 1");
        Assert.True(clock.currentTime > retried);
    }

    [Fact]
    public void RestartAndMenuFromThePauseGiveARunningGameWhoseFirstEscapePauses()
    {
        Run("press escape");
        // Both ways out of the pause are tried in turn: Restart, then Menu followed by Play.
        foreach (var leave in new[] { new[] { "click Restart" }, new[] { "click Menu", "click Play" } })
        {
            Assert.Contains("scene MainGame", Run(leave));
            var clock = Find<TimeController>("Time Controller");
            var restarted = clock.currentTime;
            // In each new scene time must run, and the first escape must pause again.
            Run("wait 1", "press escape");
            Assert.True(clock.currentTime > restarted);
            Assert.True(Shown("PausePanel"));
        }
    }

    [Fact]
    public void ShopButtonsAreOffWhenTheMoneyIsShort()
    {
        Run("go Shop", "press e", "click Water");
        // Water leaves 5 of the money, which is below both prices, so both buttons are off.
        Assert.Equal((5, 1), (Stat.currentMoney, Stat.water));
        Assert.Contains("no interactable button on 'Food'", Run("click Food"));
        Assert.Contains("no interactable button on 'Water'", Run("click Water"));
    }

    [Fact]
    public void WaterHealsTwentyFiveUpToAHundredAndTheButtonsAreOffWhenNoneIsLeft()
    {
        Stat.water = 2;
        Stat.health = 60;
        // Tab opens the inventory, and one water heals 25, from 60 to 85, and closes it.
        Run("press tab", "click UseWater");
        Assert.Equal((85, 1), (Stat.health, Stat.water));
        Assert.False(Shown("Inventory"));
        // The second water heals only up to the cap of 100, and with none left its button is off,
        // as is food's with no food.
        Run("press tab", "click UseWater", "press tab");
        Assert.Equal((100, 0), (Stat.health, Stat.water));
        Assert.Contains("no interactable button on 'UseWater'", Run("click UseWater"));
        Assert.Contains("no interactable button on 'UseFood'", Run("click UseFood"));
        // i closes the inventory that tab opened, and timeScale returns to 1.
        Run("press i");
        Assert.False(Shown("Inventory"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TestDaysNoonCostsNothingAndMidnightAfterFridayTurnsToMondayWithItsWalkers()
    {
        // 96 seconds from 09:00 reach 13:00, past noon, yet health stays 100 on the test day.
        Run("wait 96");
        Assert.Equal(100, Stat.health);
        SleepUntil(5);
        Run("press k");
        // 390 seconds are 16 h 15 min of game time, past the next midnight from a morning wake, so
        // after Friday it is Monday, day 1, and the walkers that k hid show again.
        Assert.Contains("DayText: Monday", Run("wait 390"));
        Assert.Equal(1, Clock.dayCounter);
        Assert.True(Shown("NPC Controller"));
    }

    [Fact]
    public void OnAWeekdayTheBedSleepsOnlyFromSixInTheEvening()
    {
        SleepUntil(2);
        // From an 08:00 wake, 230 seconds are 9 h 35 min, so at 17:35 the bed refuses, and 12
        // seconds more are 30 minutes, so at 18:05 it sleeps.
        Run("wait 230", "press e");
        Assert.True(Player.activeSelf);
        Run("wait 12", "press e");
        Assert.False(Player.activeSelf);
    }

    [Fact]
    public void ByEightTheLampAndCricketsAreOffAndTheBirdsSingUntilOne()
    {
        var lamp = Find<StreetLight>("Street Lamp").lamp;
        var sounds = Find<environmentalSound>("Environment Sounds");
        SleepUntil(1);
        Assert.Equal((false, false, true), (lamp.activeSelf, sounds.cricket.activeSelf, sounds.birds.activeSelf));
        // 122 seconds are 5 h 5 min, 13:05 from an 08:00 wake, by when the birds are off.
        Run("wait 122");
        Assert.False(sounds.birds.activeSelf);
    }

    [Fact]
    public void OnTuesdayItRainsWithFogWhileThePlayerIsOutside()
    {
        SleepUntil(2);
        // At the dorm door the player is outside, so rain and fog are on, and entering turns both
        // off.
        Run("go EnterDorm");
        Assert.True(Shown("Rain"));
        Assert.True(RenderSettings.fog);
        Run("press e", "wait 0.1");
        Assert.False(Shown("Rain"));
        Assert.False(RenderSettings.fog);
    }

    [Fact]
    public void KTurnsTheSoundsAndWalkersOffLOnAndOReopensTheExams()
    {
        Run("press l");
        Assert.True(Shown("NPC Controller") && Shown("Environment Sounds"));
        Run("press k");
        Assert.False(Shown("NPC Controller") || Shown("Environment Sounds"));
        var classroom = Find<Classroom>("Classroom");
        // Opening the quiz and leaving at once with backspace leaves canBePlayed false, and o sets
        // it true again.
        Run("go Classroom", "press e", "press backspace");
        Assert.False(classroom.canBePlayed);
        Run("press o");
        Assert.True(classroom.canBePlayed);
    }
}
