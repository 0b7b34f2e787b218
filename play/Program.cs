/*
 * Registers the scenes, loads MainMenu, then runs typed commands from standard input.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Driver.Run(Console.In);
    }
}
