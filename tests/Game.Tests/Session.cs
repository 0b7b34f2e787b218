using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's state is static, as Unity's is: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene that play/ builds and drives it with the driver's typed commands.</summary>
public abstract class Session
{
    protected GameObject Player;
    protected PlayerStat Stat;
    protected TimeController Clock;

    protected Session(string scene = "MainGame")
    {
        Scenes.Register();
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f;
        Application.targetFrameRate = -1;
        PauseMenu.GameIsPaused = false;
        ShopMenu.ShopIsOpen = false;
        PlayerStat.InventoryIsOpen = false;
        SceneManager.LoadScene(scene);
        Run();
        Player = GameObject.Find("FPS Player");
        Stat = Player?.GetComponent<PlayerStat>();
        Clock = Find<TimeController>("Time Controller");
    }

    /// <summary>Runs the commands as typed lines and returns what the driver printed.</summary>
    protected static string Run(params string[] commands)
    {
        var output = new StringWriter();
        Driver.Output = output;
        Driver.Run(new StringReader(string.Join("\n", commands)));
        return output.ToString();
    }

    protected static T Find<T>(string name)
    {
        var gameObject = GameObject.Find(name);
        return gameObject == null ? default : gameObject.GetComponent<T>();
    }

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>Sleeps on TestDay, then from 18:00 each day, until the morning of the day.</summary>
    protected void SleepUntil(int day)
    {
        Run("go Bed", "press e", "wait 9");
        while (Clock.dayCounter < day)
        {
            Run("wait 240", "press e", "wait 12");
        }
    }

    /// <summary>E and Space at the PC, and the second that PC waits.</summary>
    protected static string StartRound()
    {
        return Run("go PC", "press e", "press space", "wait 1.1");
    }

    protected void StartMinigame(int day)
    {
        SleepUntil(day);
        StartRound();
    }
}
