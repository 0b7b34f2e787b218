/*
 * Builds the object trees of the PC's four minigames and fills their components' fields the way a
 * saved scene would. Each method returns the round's root, which Dorm in Scenes.cs stores on the
 * PC. Every builder works outward from the root: it lays a Floor whose top sits at the round's y =
 * 0, places the player on it, then adds the game component. That component is handed the root,
 * child transforms, text labels and empty sound objects, with private fields filled through
 * Serialize and public ones set directly. Each round also gets an inactive quit object whose label
 * is its child.
 */
using UnityEngine;

/// <summary>
/// The PC's minigames: basketball, aim trainer and endless runner are prefabs that PC copies to
/// its locations; the parkour course is a scene object that PC shows. Each round's player
/// stands one unit above a floor at the round's y = 0.
/// </summary>
public static partial class Scenes
{
    static GameObject Basketball()
    {
        var round = Prefab("BBminigame");
        // Centred at z 5 and 30 deep, the floor runs from z -10 to 20, under both the player at 0
        // and the hoop at 8.
        Floor("BB Floor", round, 0, 0, 5, 20, 30);
        var player = Obj("BBPlayer", round, 0, 1, 0);
        Box(player, 4, 2, 2, true);
        var controller = player.AddComponent<BasketballController>();
        controller.BBminigame = round;
        controller.Arms = Obj("Arms", player, 0, 0.5f, 0).transform;
        controller.PosDribble = Obj("PosDribble", player, 0.5f, -0.5f, 0.8f).transform;
        controller.PosOverHead = Obj("PosOverHead", player, 0, 1.5f, 0.3f).transform;
        controller.throwFx = Obj("Throw Sound", player);
        // The ball starts where PosDribble is: the player stands at y 1, so PosDribble's local
        // (0.5, -0.5, 0.8) is (0.5, 0.5, 0.8) in the round, the ball's own place.
        var ball = Obj("Ball", round, 0.5f, 0.5f, 0.8f);
        // Kinematic, so physics does not move it on its own; its box is solid, not a trigger.
        ball.AddComponent<Rigidbody>().isKinematic = true;
        Box(ball, 0.5f, 0.5f, 0.5f, false);
        controller.Ball = ball.transform;

        // One trigger box carries both the mover and the scorer, and the controller's Target is a
        // child of the hoop, so the aim point goes with it.
        var hoop = Obj("Hoop", round, 0, 3, 8);
        Box(hoop, 1, 0.5f, 1, true);
        hoop.AddComponent<MoveHoop>();
        var score = hoop.AddComponent<Score>();
        score.scoreTxt = Tmp("BBScore", round, "Score: 0");
        score.hitFx = Obj("Hit Sound", hoop);
        controller.Target = Obj("Target", hoop).transform;
        controller.timerTxt = Tmp("BBTimer", round);
        controller.quitBtn = Obj("BBQuit", round, active: false);
        Tmp("BBQuitText", controller.quitBtn, "Time is up: press Backspace to go back");
        return round;
    }

    static GameObject AimTrainer()
    {
        var round = Prefab("ATminigame");
        Floor("AT Floor", round, 0, 0, 5, 30, 30);
        var player = Obj("ATPlayer", round, 0, 1, 0);
        var cameraHolder = Obj("ATCameraHolder", player, 0, 0.6f, 0);
        // Serialize looks the name up among private instance fields; a name that is not one makes
        // GetField return null, and SetValue on that throws a NullReferenceException while the
        // scene is built.
        Serialize(player.AddComponent<ATPlayerController>(), "cameraHolder", cameraHolder.transform);
        var shooter = player.AddComponent<ATTargetShooter>();
        Serialize(shooter, "cam", cameraHolder.AddComponent<Camera>());
        shooter.ATminigame = round;
        shooter.scoreTxt = Txt("ATScore", round, "Score: 0");
        shooter.timerTxt = Txt("ATTimer", round);
        shooter.quitBtn = Obj("ATQuit", round, active: false);
        Txt("ATQuitText", shooter.quitBtn, "Time is up: press Backspace to go back");
        shooter.popFx = Obj("Pop Sound", round);

        var bounds = Obj("ATTargetBounds", round, 0, 3, 15);
        // Box returns the collider it adds, so the same trigger is stored in col. Centred at (0,
        // 3, 15) and 16 by 4, it spans x -8 to 8 and y 1 to 5, which holds all three targets below
        // (x 0, -4, 4 and y 1.6, 3, 4).
        Serialize(bounds.AddComponent<ATTargetBounds>(), "col", Box(bounds, 16, 4, 1, true));
        foreach (var (name, x, y) in new[] { ("Target1", 0f, 1.6f), ("Target2", -4f, 3f), ("Target3", 4f, 4f) })
        {
            // Solid, thin boxes in the bounds' plane at z 15, each with its own ATTarget.
            Box(Obj(name, round, x, y, 15), 1, 1, 0.2f, false).gameObject.AddComponent<ATTarget>();
        }
        return round;
    }

    /// <summary>The runner: an obstacle 300 ahead in the middle of the track, the end trigger at 2000.</summary>
    static GameObject EndlessRunner()
    {
        var round = Prefab("ERminigame");
        // Centred at z 1000 and 2200 deep, the floor runs from z -100 to 2100, past the end
        // trigger at 2000, and it is 20 wide, as that trigger is.
        Floor("ER Floor", round, 0, 0, 1000, 20, 2200);
        // A unit box centred at y 0.5 rests on the floor top at 0.
        var runner = Obj("ERPlayer", round, 0, 0.5f, 0);
        var body = runner.AddComponent<Rigidbody>();
        Box(runner, 1, 1, 1, false);
        var movement = runner.AddComponent<ERMovment>();
        movement.rb = body;
        movement.musicFx = Obj("Music", round, active: false);
        var collision = runner.AddComponent<ERCollision>();
        collision.movement = movement;
        collision.quitBtn = Obj("ERQuit", round, active: false);
        Txt("ERQuitText", collision.quitBtn, "Press Backspace to go back");

        // Two high and centred at y 1, it stands on the floor from y 0 to 2, in the runner's line
        // at x 0.
        var obstacle = Obj("Obstacle", round, 0, 1, 300);
        obstacle.tag = "Obstacle";
        Box(obstacle, 2, 2, 1, false);
        var manager = Obj("ERGameManager", round).AddComponent<ERGameManager>();
        manager.completeLvlUI = Obj("LevelComplete", round, active: false);
        Txt("LevelCompleteText", manager.completeLvlUI, "Level complete!");
        var end = Obj("EREnd", round, 0, 2, 2000);
        Box(end, 20, 4, 1, true);
        end.AddComponent<EREndTrigger>().gameManager = manager;

        var score = Obj("Score", round);
        var scoreText = score.AddComponent<UnityEngine.UI.Text>();
        var erScore = score.AddComponent<ERScore>();
        erScore.player = runner.transform;
        erScore.scoreTxt = scoreText;
        erScore.ERminigame = round;
        var follow = Obj("ERCamera", round).AddComponent<FollowER>();
        follow.player = runner.transform;
        follow.offset = new Vector3(0, 2, -5);
        return round;
    }

    /// <summary>
    /// The parkour course at x = 4040, above y = -10 so that only a fall goes below it: a track
    /// along z with Start, two question zones, each followed by its checkpoint, and End.
    /// </summary>
    static GameObject Parkour()
    {
        // Unlike the other three rounds, this one is a scene object and is built inactive. At x
        // 4040 it lies beyond the town ground, which ends at x 1100.
        var course = Obj("POminigame", null, 4040, 0, 0, active: false);
        // Centred at z 35 and 90 deep, it spans z -10 to 80, enough for the End trigger at 65; it
        // is 6 wide, as every trigger here is.
        Floor("PO Floor", course, 0, 0, 35, 6, 90);
        var body = Obj("POPlayer", course, 0, 1, 0);
        // Walker puts the ground check at body-local y -1, which is this floor's top at 0, and
        // masks it to the layer that Floor gives.
        Walker(body);
        var stats = body.AddComponent<POStats>();
        stats.POminigame = course;
        stats.TimerTxt = Txt("POTimer", course);
        stats.QnA1 = Obj("QnA1", course);
        Txt("QnA1Text", stats.QnA1, "Question 1 (placeholder): keep running");
        stats.QnA2 = Obj("QnA2", course);
        Txt("QnA2Text", stats.QnA2, "Question 2 (placeholder): keep running");
        // The checkpoints lie at z 0, 30 and 50: the second just past FirstQ (z 23 to 27), the
        // third just past SecondQ (z 43 to 47).
        stats.firstLoc = Obj("Checkpoint1", course, 0, 1, 0).transform;
        stats.secondLoc = Obj("Checkpoint2", course, 0, 1, 30).transform;
        stats.thirdLoc = Obj("Checkpoint3", course, 0, 1, 50).transform;
        stats.defaultSkyBox = new Material();
        stats.quitBtn = Obj("POQuit", course, active: false);
        Txt("POQuitText", stats.quitBtn, "Finished: press Backspace to go back");
        stats.stepFx = Obj("Step Sound", body);
        stats.slideFx = Obj("Slide Sound", body);
        stats.jumpFx = Obj("Jump Sound", body);
        var camera = Obj("POCamera", course).AddComponent<POMoveCamera>();
        camera.player = body.transform;
        camera.skyBox = new Material();
        // At y 1 and 2 high, each trigger spans y 0 to 2 above the floor.
        Trigger("Start", course, 0, 1, 5, 6, 2, 2);
        Trigger("FirstQ", course, 0, 1, 25, 6, 2, 4);
        Trigger("SecondQ", course, 0, 1, 45, 6, 2, 4);
        Trigger("End", course, 0, 1, 65, 6, 2, 2);
        return course;
    }
}
