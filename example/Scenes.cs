using System;
using UnityEngine;

/// <summary>
/// Builds each scene from the scripts of src/ as the engine would: fields are set while an object
/// is inactive, and activating it wakes its components in the order they were added.
/// </summary>
public static class Scenes {
    public const float Frame = 1f / 60f;

    /// <summary>
    /// The maze scene: a Pillar sample, its pool, and the object that holds MazeGenerator and
    /// Manager. Manager.Awake generates the maze, so the pool wakes first.
    /// </summary>
    public static MazeGenerator BuildMaze (int size, int number) {
        GameObject pillar = new GameObject("Pillar");
        pillar.AddComponent<Pillar>();
        OPbase pool = Pool(pillar, number);
        GameObject maze = Inactive("Maze");
        MazeGenerator generator = maze.AddComponent<MazeGenerator>();
        generator.PoolPillars = pool;
        maze.AddComponent<Manager>().Size = size;
        pool.gameObject.SetActive(true);
        maze.SetActive(true);
        return generator;
    }

    /// <summary>
    /// Runs frames until the maze is carved and no pillar is still sinking; returns their number.
    /// </summary>
    public static int RunMaze (MazeGenerator generator) {
        int frames = 0;
        while (generator.isGenerating || Array.Exists(generator.PoolPillars._ArrayObjects, p => p.GetComponent<HeightDecreaser>() != null)) {
            Engine.RunFrame(Frame);
            frames++;
        }
        return frames;
    }

    /// <summary>
    /// The pillars as they stand, read from their own positions: a row for each z of the grid, '#'
    /// where a pillar stands and '.' where it has sunk. The grid's side is the row count plus two.
    /// </summary>
    public static string[] Rows (OPbase pool) {
        GameObject[] pillars = Array.FindAll(pool._ArrayObjects, p => p.activeSelf);
        int count = (int)Math.Round(Math.Sqrt(pillars.Length));
        char[][] rows = new char[count][];
        for (int z = 0; z < count; z++) {
            rows[z] = new char[count];
        }
        // A pillar of grid cell x stands at x - side/2, and the first pillar's x is 1.
        float half = (count + 2) / 2f;
        foreach (GameObject pillar in pillars) {
            Vector3 position = pillar.transform.position;
            int x = (int)Math.Round(position.x + half) - 1;
            int z = (int)Math.Round(position.z + half) - 1;
            rows[z][x] = position.y < 0 ? '.' : '#';
        }
        return Array.ConvertAll(rows, row => new string(row));
    }

    /// <summary>
    /// The spawner scene: a Ball sample with a free Rigidbody, a pool of three balls that MODE
    /// recalls on time, on distance or not at all, and an OPexit at the origin facing +z.
    /// </summary>
    public static OPexit BuildSpawner (string mode, float value, float force) {
        GameObject ball = new GameObject("Ball");
        ball.AddComponent<Rigidbody>();
        OPbase pool = Pool(ball, 3);
        if (mode == "time") {
            pool.RecallBaseOnTime = true;
            pool.RecallTime = value;
        }
        else if (mode == "distance") {
            pool.RecallBaseOnDistance = true;
            pool.RecallDistance = value;
        }
        GameObject spawner = Inactive("Spawner");
        OPexit exit = spawner.AddComponent<OPexit>();
        exit.Pool = pool;
        exit.AddForce = force != 0;
        exit.Force = force;
        pool.gameObject.SetActive(true);
        spawner.SetActive(true);
        return exit;
    }

    /// <summary>
    /// A pool of Number copies of the sample, not yet awake, so that its other fields can be set.
    /// </summary>
    public static OPbase Pool (GameObject sample, int number) {
        OPbase pool = Inactive("Pool").AddComponent<OPbase>();
        pool.Sample = sample;
        pool.Number = number;
        return pool;
    }

    public static void Run (int frames) {
        for (int i = 0; i < frames; i++) {
            Engine.RunFrame(Frame);
        }
    }

    static GameObject Inactive (string name) {
        GameObject obj = new GameObject(name);
        obj.SetActive(false);
        return obj;
    }
}
