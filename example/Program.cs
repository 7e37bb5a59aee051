/*
 * Parses the command line into one of two scene runs and prints the result as text. "maze SIZE
 * NUMBER" builds the maze, runs frames until carving and sinking stop, then prints the side, the
 * frame count and a grid of '#' and '.'. "spawn MODE VALUE FORCE" spawns four balls from a pool,
 * half a second apart, and prints each copy's state and position after each spawn and after
 * RemoveAll. Any other arguments print the usage and return 2.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Starts a scene of src/ and runs its frames of 1/60 s, as the engine would.
/// </summary>
public static class Program {
    const string Usage = "usage: maze SIZE NUMBER | spawn time|distance|none VALUE FORCE";

    public static int Main (string[] args) {
        if (args.Length == 3 && args[0] == "maze" && int.TryParse(args[1], out int size) && int.TryParse(args[2], out int number)) {
            Maze(size, number);
            return 0;
        }
        // The mode must be one of the three words, and numbers parse with the invariant culture,
        // so "0.5" reads the same under any locale.
        if (args.Length == 4 && args[0] == "spawn" && Array.IndexOf(new[] { "time", "distance", "none" }, args[1]) >= 0
                && float.TryParse(args[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float value)
                && float.TryParse(args[3], NumberStyles.Float, CultureInfo.InvariantCulture, out float force)) {
            Spawn(args[1], value, force);
            return 0;
        }
        Console.Error.WriteLine(Usage);
        return 2;
    }

    static void Maze (int size, int number) {
        MazeGenerator generator = Scenes.BuildMaze(size, number);
        int frames = Scenes.RunMaze(generator);
        string[] rows = Scenes.Rows(generator.PoolPillars);
        // Rows leaves out the grid's outer ring, so 7 rows print as side 9.
        Console.WriteLine("side " + (rows.Length + 2) + ", " + frames + " frames");
        foreach (string row in rows) {
            Console.WriteLine(row);
        }
    }

    // Spawns at 0, 0.5, 1 and 1.5 s, so that the fourth spawn reuses the oldest ball.
    static void Spawn (string mode, float value, float force) {
        OPexit exit = Scenes.BuildSpawner(mode, value, force);
        for (int step = 0; step < 4; step++) {
            exit.Spawn();
            // step * 0.5 is this spawn's time: 0.0, 0.5, 1.0, then 1.5.
            Print((step * 0.5).ToString("0.0", CultureInfo.InvariantCulture) + " s", exit.Pool);
            // 30 frames of 1/60 s make the half second between spawns.
            Scenes.Run(30);
        }
        Print("2.0 s", exit.Pool);
        exit.Pool.RemoveAll();
        Print("after RemoveAll", exit.Pool);
    }

    static void Print (string title, OPbase pool) {
        Console.WriteLine(title);
        for (int i = 0; i < pool.Number; i++) {
            GameObject ball = pool._ArrayObjects[i];
            Vector3 p = ball.transform.position;
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  ball {0}: {1,-8} at ({2:0.00}, {3:0.00}, {4:0.00})",
                i, ball.activeSelf ? "active" : "inactive", p.x, p.y, p.z));
        }
    }
}
