/*
 * Registers the two scene builders by name and, for MainGame, builds the whole world in one pass.
 * MainGame first makes the shared pieces: the UI labels, the player with its PlayerStat, the
 * intro, the pause menu and the time controller with its lights, rain, NPCs and sounds. It then
 * hands these to Town, Dorm, Canteens and Faculties, which wire them into every door, bed, PC,
 * shop and classroom trigger, so all of them act on the same player and prompt text. Doors builds
 * each building's linked pair of triggers and its inside floor. Faculties and Quiz build fifteen
 * quizzes and store them on the Classroom by field name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scenes "MainMenu" and "MainGame". Outside is the town on the ground at y = 0; each building's
/// inside lies far above it: the dorm at y = 3000, the faculties and canteens at the heights that
/// CheckFacculty and CheckShop name. Each door's tpLoc lies in the door trigger on the other side.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// These names are what SceneManager.LoadScene takes, as Program.Main does with MainMenu.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("MainMenu", MainMenu);
        SceneManager.Register("MainGame", MainGame);
    }

    static void MainMenu()
    {
        var canvas = Obj("Main Menu");
        var menu = canvas.AddComponent<MainMenu>();
        // The method groups become click listeners, so each click calls that MainMenu method
        // directly.
        Btn("Play", canvas, menu.PlayGame);
        Btn("Quit", canvas, menu.QuitGame);
        var settings = Obj("Settings", canvas).AddComponent<SettingsMenu>();
        settings.audioMixer = new AudioMixer();
        // The slider's event passes its float value to SetVolume; the dropdown's passes the chosen
        // index to SetQuality.
        Obj("Volume", settings.gameObject).AddComponent<Slider>().onValueChanged.AddListener(settings.SetVolume);
        Obj("Quality", settings.gameObject).AddComponent<Dropdown>().onValueChanged.AddListener(settings.SetQuality);
    }

    static void MainGame()
    {
        // The UI root and its labels come first, since the components made below are given these
        // labels.
        var ui = Obj("UI");
        var pressTxt = Tmp("PressText", ui);
        var timeText = Tmp("TimeText", ui);
        var dayText = Tmp("DayText", ui);
        var moneyText = Tmp("MoneyText", ui);
        var healthText = Tmp("HealthText", ui);
        var healthManager = Obj("HealthManager", ui).AddComponent<HealthManager>();
        healthManager.healthBar = Obj("HealthBar", healthManager.gameObject).AddComponent<Image>();

        // The player starts inside the dorm: its floor top is at 3000, so the body stands one unit
        // above it. At z -5 it is clear of the ExitDorm trigger, which spans z -1.5 to 1.5 at the
        // origin.
        var player = Obj("FPS Player", null, 0, 3001, -5);
        Walker(player);
        player.AddComponent<FootstepScript>().footstep = Obj("Footsteps", player);
        var stat = player.AddComponent<PlayerStat>();
        stat.moneyTxt = moneyText;
        stat.healthTxt = healthText;
        stat.inventory = Obj("Inventory", ui, active: false);
        stat.foodTxt = Txt("FoodText", stat.inventory, "0");
        stat.waterTxt = Txt("WaterText", stat.inventory, "0");
        stat.usefoodBtn = Btn("UseFood", stat.inventory);
        stat.usewaterBtn = Btn("UseWater", stat.inventory);
        stat.drinkWater = Obj("Drink Sound", player);
        stat.eatingFood = Obj("Eat Sound", player);

        var intro = Obj("Intro").AddComponent<Intro>();
        intro.subs = Obj("Subtitles", intro.gameObject);
        intro.mainTxt = Tmp("SubtitleText", intro.subs);

        var pause = Obj("Pause Menu").AddComponent<PauseMenu>();
        pause.pauseMenuUI = Obj("PausePanel", pause.gameObject, active: false);
        Btn("Resume", pause.pauseMenuUI, pause.Resume);
        Btn("Menu", pause.pauseMenuUI, pause.LoadMenu);
        Btn("Restart", pause.pauseMenuUI, pause.RestartGame);
        Btn("Quit", pause.pauseMenuUI, pause.QuitGame);

        var time = Obj("Time Controller").AddComponent<TimeController>();
        // timeMultiplier is a public field; the rest are private and go through Serialize, whose
        // field names must match exactly or the build throws.
        time.timeMultiplier = 150;
        Serialize(time, "startHour", 9f);
        Serialize(time, "timeText", timeText);
        Serialize(time, "dayText", dayText);
        Serialize(time, "sunLight", Obj("Sun").AddComponent<Light>());
        Serialize(time, "moonLight", Obj("Moon").AddComponent<Light>());
        Serialize(time, "sunriseHour", 6f);
        Serialize(time, "sunsetHour", 20f);
        Serialize(time, "dayAmbientLight", new Color(1f, 1f, 1f));
        Serialize(time, "nightAmbientLight", new Color(0.1f, 0.1f, 0.2f));
        // A straight ramp from (0, 0) to (1, 1).
        Serialize(time, "lightChangeCurve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)));
        Serialize(time, "maxSunLightIntensity", 1f);
        Serialize(time, "maxMoonLightIntensity", 0.5f);
        time.rain = Obj("Rain");
        time.intro = intro.gameObject;
        // The NPC controller from Walkers and, below, the sound object are given to the time
        // controller as plain GameObjects.
        time.npc_Controller = Walkers();
        var sounds = Obj("Environment Sounds").AddComponent<environmentalSound>();
        sounds.birds = Obj("Birds", sounds.gameObject);
        sounds.cricket = Obj("Crickets", sounds.gameObject);
        time.envSFX_Controller = sounds.gameObject;
        var streetLight = Obj("Street Lamp", null, 5, 0, 5).AddComponent<StreetLight>();
        streetLight.lamp = Obj("Lamp", streetLight.gameObject, 0, 4, 0);

        // Dorm needs the time controller and Canteens the PlayerStat made above, so these calls
        // come last.
        Town();
        Dorm(player, ui, pressTxt, time);
        Canteens(player, stat, ui, pressTxt);
        Faculties(player, ui, pressTxt);
    }

    /// <summary>The ground, the doors' outsides, the tutorial's triggers and the traffic.</summary>
    static void Town()
    {
        // Centred at (450, 450) and 1300 wide each way, the ground covers x and z from -200 to
        // 1100, so every outside door, car start and NPC beat lies on it.
        Floor("Town Ground", null, 450, 0, 450, 1300, 1300);
        // Default-sized 3 by 2 by 3 triggers, one unit above the ground.
        Trigger("IntroCol", null, 0, 1, 10);
        Trigger("IntroCol2", null, -15, 1, 10);
        Trigger("IntroCol3", null, 0, 1, 30);
        Trigger("IntroCol4", null, 0, 1, 50);
        Trigger("IntroCol5", null, 0, 1, 70);

        // Each car drives along its right from its start point, tpLocCarN, where it goes back to.
        var traffic = Obj("Traffic Controller");
        // Yaw turns a car about the up axis: 0 faces +z, 180 faces -z and -90 faces -x.
        var routes = new (float X, float Z, float Yaw)[] { (600, 450, -90), (610, 400, -90), (950, 620, 180), (450, 630, 0) };
        var cars = new MoveCars[routes.Length];
        var starts = new Transform[routes.Length];
        for (int i = 0; i < routes.Length; i++)
        {
            var car = Obj("CAR" + (i + 1), traffic, routes[i].X, 1, routes[i].Z);
            car.transform.localRotation = Quaternion.Euler(0, routes[i].Yaw, 0);
            cars[i] = car.AddComponent<MoveCars>();
            // Each marker is placed at its car's start, so marker i belongs to car i.
            starts[i] = Obj("tpLocCar" + (i + 1), traffic, routes[i].X, 1, routes[i].Z).transform;
        }
        // Every car gets all four markers, not just its own.
        foreach (var car in cars)
        {
            car.tpLocCar1 = starts[0];
            car.tpLocCar2 = starts[1];
            car.tpLocCar3 = starts[2];
            car.tpLocCar4 = starts[3];
        }
        // Two switches on the ground at x 40 and 60, both given the one traffic controller.
        Trigger("Cube1", null, 40, 1, 0).AddComponent<ActivateTraffic>().traffic_Controller = traffic;
        Trigger("Cube2", null, 60, 1, 0).AddComponent<ActivateTraffic>().traffic_Controller = traffic;
    }

    /// <summary>The NPC controller: each walker starts inside its beat, facing along it.</summary>
    static GameObject Walkers()
    {
        var controller = Obj("NPC Controller");
        // Yaw 90 faces +x and 0 faces +z; each NPC stands one unit above the ground.
        var beats = new (float X, float Z, float Yaw)[] { (640, 300, 90), (480, 300, 90), (500, 50, 0), (700, 700, 0), (500, 430, 0), (520, 470, 0), (540, 470, 0), (560, 550, 0), (640, 200, 90), (580, 800, 0) };
        for (int i = 0; i < beats.Length; i++)
        {
            var npc = Obj("NPC" + (i + 1), controller, beats[i].X, 1, beats[i].Z);
            npc.transform.localRotation = Quaternion.Euler(0, beats[i].Yaw, 0);
            npc.AddComponent<MoveNPC>();
        }
        return controller;
    }

    /// <summary>A pair of doors: E at one puts the player in the other's trigger.</summary>
    static void Doors(string enter, float outsideX, float outsideZ, string exit, float insideY, GameObject player, TMPro.TextMeshProUGUI pressTxt)
    {
        // The outside door stands on the ground. The inside one is always at x 0, z 0 and insideY
        // + 1, so every interior sits above the origin at its own height.
        var outside = Trigger(enter, null, outsideX, 1, outsideZ).AddComponent<EnterBuilding>();
        var inside = Trigger(exit, null, 0, insideY + 1, 0).AddComponent<EnterBuilding>();
        outside.player = inside.player = player;
        outside.pressTxt = inside.pressTxt = pressTxt;
        // Each door's tpLoc is the other door's transform, so using either end sends the player
        // into the opposite trigger.
        outside.tpLoc = inside.transform;
        inside.tpLoc = outside.transform;
        // Centred at z -20, 120 wide and 160 deep, the floor spans x -60 to 60 and z -100 to 60,
        // with its top at insideY under the inside door.
        Floor(exit + " Floor", null, 0, insideY, -20, 120, 160);
    }

    static void Dorm(GameObject player, GameObject ui, TMPro.TextMeshProUGUI pressTxt, TimeController time)
    {
        // EnterDorm is at the origin on the ground, and ExitDorm is at (0, 3001, 0).
        Doors("EnterDorm", 0, 0, "ExitDorm", 3000, player, pressTxt);

        // The bed and the PC stand on the dorm floor at x -10 and 10, z -10, each one unit above
        // its top.
        var bed = Trigger("Bed", null, -10, 3001, -10).AddComponent<Sleeping>();
        bed.player = player;
        bed.mainUI = ui;
        bed.pressTxt = pressTxt;
        bed.sleepScreen = Obj("SleepScreen", null, active: false);
        Txt("SleepText", bed.sleepScreen, "Sleeping...");

        var pc = Trigger("PC", null, 10, 3001, -10).AddComponent<PC>();
        pc.player = player;
        pc.mainUI = ui;
        pc.pressTxt = pressTxt;
        pc.timeController = time;
        pc.intro = Obj("MinigameIntro", null, active: false);
        pc.introTxt = Tmp("MinigameIntroText", pc.intro);
        // Three of these are prefab roots; Parkour's is an inactive scene object at x 4040.
        pc.BBminigame = Basketball();
        pc.ATminigame = AimTrainer();
        pc.ERminigame = EndlessRunner();
        pc.POminigame = Parkour();
        // An empty prefab with nothing under it.
        pc.STminigame = Prefab("STminigame");
    }

    /// <summary>Two canteens; the shop starts in the first, and each one's check trigger, around its door, moves it there.</summary>
    static void Canteens(GameObject player, PlayerStat stat, GameObject ui, TMPro.TextMeshProUGUI pressTxt)
    {
        // Both outside doors are at x -30 in town; the insides are at heights 9000 and 15000.
        Doors("EnterCanteen", -30, 10, "ExitCanteen", 9000, player, pressTxt);
        Doors("EnterCanteen2", -30, 30, "ExitCanteen2", 15000, player, pressTxt);

        // Centred at y 9003.5 and 10 high, the shop box spans y 8998.5 to 9008.5 and x 33 to 39,
        // inside the first canteen's floor.
        var shop = Trigger("Shop", null, 36, 9003.5f, 16.5f, 6, 10, 6).AddComponent<ShopMenu>();
        shop.pressTxt = pressTxt;
        shop.playerStat = stat;
        shop.shopMenu = Obj("ShopMenu", ui, active: false);
        shop.foodBtn = Btn("Food", shop.shopMenu);
        shop.waterBtn = Btn("Water", shop.shopMenu);
        shop.purchase = Obj("Purchase Sound", shop.gameObject);
        // Each 9 by 3 by 9 check box at (0, y, 0) encloses that canteen's exit trigger, a 3 by 2
        // by 3 box at the same point (y 9000 to 9002 for the first), so a player arriving through
        // the door lands in both.
        foreach (var (name, y) in new[] { ("CheckShop1", 9001f), ("CheckShop2", 15001f) })
        {
            var check = Trigger(name, null, 0, y, 0, 9, 3, 9).AddComponent<CheckShop>();
            check.player = player;
            check.shop = shop.gameObject;
        }
    }

    /// <summary>Two faculties; the classroom starts in the first, and each one's check trigger, around its door, moves it there.</summary>
    static void Faculties(GameObject player, GameObject ui, TMPro.TextMeshProUGUI pressTxt)
    {
        // ExitFacc sits at y 6016 and ExitFacc2 at 12038, the heights given to the check triggers
        // below.
        Doors("EnterFacc", 20, 30, "ExitFacc", 6015, player, pressTxt);
        Doors("EnterFacc2", 20, 70, "ExitFacc2", 12037, player, pressTxt);

        // Placed in the first faculty at x 17.5, z -50, one unit above its floor.
        var classroom = Trigger("Classroom", null, 17.5f, 6016, -50, 6, 4, 6).AddComponent<Classroom>();
        classroom.player = player;
        classroom.mainUI = ui;
        classroom.pressTxt = pressTxt;
        classroom.fakeCam = Obj("FakeCam", classroom.gameObject);
        foreach (var (name, y) in new[] { ("CheckFacc1", 6016f), ("CheckFacc2", 12038f) })
        {
            var check = Trigger(name, null, 0, y, 0, 9, 3, 9).AddComponent<CheckFacculty>();
            check.player = player;
            check.quiz = classroom.gameObject;
        }

        // One hidden restart panel and one hidden credits screen are shared by every quiz.
        var restart = Obj("RestartPanel", null, active: false);
        var retry = Btn("Retry", restart);
        var credits = Obj("EndCredits", null, active: false);
        Txt("EndCreditsText", credits, "All exams passed: the end. Thanks for playing!");
        // Five subjects by three attempts give fifteen quizzes, Prog1 to CN3. GetField with no
        // flags finds only public fields, so Classroom needs a public field named after each; a
        // missing one gives null, and SetValue on it throws a NullReferenceException.
        foreach (var subject in new[] { "Prog", "BP", "ENG", "PI", "CN" })
        {
            for (int attempt = 1; attempt <= 3; attempt++)
            {
                var quiz = Quiz(subject + attempt, player, ui, restart, credits);
                // quiz.name is the object name given to Obj, such as "BP2".
                typeof(Classroom).GetField(quiz.name).SetValue(classroom, quiz.gameObject);
            }
        }
        // This comes after the loop so that Prog1 is already set; the shared Retry button calls
        // only Prog1's Retry.
        retry.onClick.AddListener(classroom.Prog1.GetComponent<QuizManager>().Retry);
    }

    /// <summary>A quiz: two placeholder questions of four answers, the first answer right.</summary>
    static QuizManager Quiz(string name, GameObject player, GameObject ui, GameObject restart, GameObject credits)
    {
        // Hidden and at the scene root; Faculties stores it on the Classroom.
        var quiz = Obj(name, null, active: false).AddComponent<QuizManager>();
        quiz.QnA = new List<QnA>();
        for (int number = 1; number <= 2; number++)
        {
            // CorrectAnswer 1 marks "Right", which is at index 0 of Answers.
            quiz.QnA.Add(new QnA { Question = name + ": placeholder question " + number, Answers = new[] { "Right", "Wrong", "Wrong", "Wrong" }, CorrectAnswer = 1 });
        }
        quiz.QuizPanel = Obj("QuizPanel", quiz.gameObject);
        quiz.QuestionTxt = Txt("Question", quiz.QuizPanel);
        quiz.options = new GameObject[4];
        // Four options, one per answer: each button's click calls Answers on its own Answer, which
        // holds this quiz.
        for (int i = 0; i < 4; i++)
        {
            var answer = Obj("Option" + (i + 1), quiz.QuizPanel).AddComponent<Answer>();
            answer.quizManager = quiz;
            answer.gameObject.AddComponent<Button>().onClick.AddListener(answer.Answers);
            Txt("Option" + (i + 1) + "Text", answer.gameObject);
            quiz.options[i] = answer.gameObject;
        }
        quiz.GoPanel = Obj("GameOverPanel", quiz.gameObject);
        quiz.ScoreTxt = Txt("ScoreText", quiz.GoPanel);
        quiz.ResultTxt = Txt("ResultText", quiz.GoPanel);
        quiz.player = player;
        quiz.mainUI = ui;
        // exam is the quiz's own object; player and mainUI are the scene's shared ones.
        quiz.exam = quiz.gameObject;
        quiz.restartGame = restart;
        quiz.endCredits = credits;
        return quiz;
    }
}
