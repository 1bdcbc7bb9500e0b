using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game as the Unity player does: the Home scene first, then one command a line from
/// the file named as the argument, or from standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        SceneManager.LoadScene("Home");
        Host.Step(2);
        using (TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In)
            Player.Run(input, Console.Out);
    }
}
