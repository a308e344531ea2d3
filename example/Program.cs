using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: loads the round scene as level 0 and plays the flicks given on the command line, each
/// "dx,dy" in screen pixels (one default flick that lands on the island), printing what each throw did.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        EngineHost.Reset(echoLog: args.Length > 0 && args[0] == "--log");
        var flicks = Array.FindAll(args, a => a != "--log");
        if (flicks.Length == 0) flicks = new[] { "0,180" };
        RoundScene.Load();
        EngineHost.Step();
        for (int i = 0; i < flicks.Length; i++)
        {
            string[] parts = flicks[i].Split(',');
            float dx = float.Parse(parts[0], CultureInfo.InvariantCulture), dy = float.Parse(parts[1], CultureInfo.InvariantCulture);
            if (Round.GameIsOver)
            {
                Console.WriteLine("Replay");
                Round.Replay();
                EngineHost.Step();
            }
            string wind = Round.TextOf("WindTxt");
            var outcome = Round.Flick(dx, dy);
            // The points count up on screen after the reset.
            if (outcome == Round.Outcome.Reset) EngineHost.Run(2);
            Console.WriteLine("Flick " + (i + 1) + " (" + dx + ", " + dy + "): " + outcome);
            Console.WriteLine("  " + Round.TextOf("throwSpeed") + ", wind " + wind + ", points " + Round.TextOf("PointsTXT"));
            if (outcome == Round.Outcome.GameOver)
            {
                EngineHost.Run(5);
                Console.WriteLine("  Game over: high score " + Round.TextOf("HighScore") + ", credits " + Round.TextOf("Credits UI")
                    + " (saved " + PlayerPrefs.GetInt("myCredits") + ")");
            }
        }
        return 0;
    }
}
