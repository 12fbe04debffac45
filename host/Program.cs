using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part for this game. It creates the first scene, then plays the device's
/// input from a script (a file given as the first argument) and prints what a player would see or hear.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        GameScene.Start();

        if (args.Length > 0)
        {
            InputScript.Run(File.ReadAllText(args[0]));
        }
        else
        {
            EngineHost.Run(5f, InputScript.FRAME);
        }

        return EngineHost.Exceptions.Count == 0 ? 0 : 1;
    }
}
