using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game: loads the scene "Main" and plays it from commands typed on standard input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        Commands.Run(Console.In, true);
    }

    public static void Start()
    {
        SceneManager.AddScene("Main", MainScene.Build);
        SceneManager.LoadScene("Main");
    }
}
