using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The tests share the stand-in's one scene, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {
    public JobTests () {
        Engine.ClearScene();
    }

    [Fact]
    public void MazeEndsAsAPerfectMaze () {
        MazeGenerator generator = Scenes.BuildMaze(10, 300);
        Scenes.RunMaze(generator);
        string[] rows = Scenes.Rows(generator.PoolPillars);
        int side = rows.Length + 2;
        int evenCells = 0;
        int sunkWalls = 0;
        int sunk = 0;
        for (int x = 1; x < side - 1; x++) {
            for (int z = 1; z < side - 1; z++) {
                char pillar = rows[z - 1][x - 1];
                bool border = x == 1 || z == 1 || x == side - 2 || z == side - 2;
                if (border || (x % 2 == 1 && z % 2 == 1)) {
                    Assert.Equal('#', pillar);
                }
                else if (x % 2 == 0 && z % 2 == 0) {
                    Assert.Equal('.', pillar);
                    evenCells++;
                }
                else if (pillar == '.') {
                    sunkWalls++;
                }
                sunk += pillar == '.' ? 1 : 0;
            }
        }
        Assert.Equal(evenCells - 1, sunkWalls);
        // Every sunk cell is reached from the first one.
        HashSet<(int, int)> reached = new HashSet<(int, int)>();
        Stack<(int, int)> open = new Stack<(int, int)>();
        open.Push((2, 2));
        while (open.Count > 0) {
            (int x, int z) = open.Pop();
            if (x >= 1 && z >= 1 && x <= side - 2 && z <= side - 2 && rows[z - 1][x - 1] == '.' && reached.Add((x, z))) {
                open.Push((x + 1, z));
                open.Push((x - 1, z));
                open.Push((x, z + 1));
                open.Push((x, z - 1));
            }
        }
        Assert.Equal(sunk, reached.Count);
    }

    [Theory]
    [InlineData(-3, 300, 5)]   // A size under 1 counts as 1, and four is added.
    [InlineData(4, 300, 9)]    // An even size is raised by one.
    [InlineData(50, 2500, 45)] // The pool's Number caps the side.
    [InlineData(50, 2200, 39)] // A capped side is kept odd.
    [InlineData(50, 100, 5)]   // A capped side is kept at least five.
    public void MazeSideFollowsTheSizeRules (int size, int number, int side) {
        Assert.Equal(side, Scenes.Rows(Scenes.BuildMaze(size, number).PoolPillars).Length + 2);
    }

    [Fact]
    public void SinkingEndsExactlyOneAndAHalfBelowAndRemovesItself () {
        GameObject pillar = new GameObject("Pillar");
        pillar.transform.position = new Vector3(2, 1, 3);
        pillar.AddComponent<HeightDecreaser>();
        Scenes.Run(600);
        Assert.Null(pillar.GetComponent<HeightDecreaser>());
        Assert.Equal(new Vector3(2, -0.5f, 3), pillar.transform.position);
    }

    [Fact]
    public void PoolHandsCopiesOutInTurnAndParksThemOnRemove () {
        OPbase pool = Scenes.BuildSpawner("none", 0, 0).Pool;
        GameObject[] copies = pool._ArrayObjects;
        Assert.False(pool.Sample.activeSelf);
        Assert.All(copies, copy => Assert.Equal("(clone)Ball", copy.name));
        Assert.All(copies, copy => Assert.False(copy.activeSelf));
        Assert.Same(copies[0], pool.Get());
        Assert.Same(copies[1], pool.Get());
        Assert.Same(copies[2], pool.Get());
        Quaternion turn = new Quaternion { y = 1 };
        GameObject placed = pool.Get(new Vector3(1, 2, 3), turn);
        Assert.Same(copies[0], placed);
        Assert.Equal(new Vector3(1, 2, 3), placed.transform.position);
        Assert.Equal(turn, placed.transform.rotation);
        pool.Remove(placed);
        Assert.False(placed.activeSelf);
        Assert.Equal(new Vector3(-9999, -9999, -9999), placed.transform.position);
        pool.RemoveAll();
        Assert.All(copies, copy => Assert.False(copy.activeSelf));
        Assert.All(copies, copy => Assert.Equal(new Vector3(-9999, -9999, -9999), copy.transform.position));
    }

    [Fact]
    public void PoolNamesCopiesByNameAndMakesAtLeastOne () {
        OPbase pool = Scenes.Pool(new GameObject("Ball"), 0);
        pool.Name = "Shot";
        pool.gameObject.SetActive(true);
        Assert.Equal("Shot", Assert.Single(pool._ArrayObjects).name);
    }

    [Fact]
    public void TimeRecallReturnsACopyAndCountsAgainOnReuse () {
        OPexit exit = Scenes.BuildSpawner("time", 0.5f, 0);
        GameObject ball = exit.Pool._ArrayObjects[0];
        exit.Spawn();
        Scenes.Run(25);
        Assert.True(ball.activeSelf);
        Scenes.Run(10);
        Assert.False(ball.activeSelf);
        // The first ball's time is long past when it is reused.
        ReuseFirstBall(exit);
        Assert.True(ball.activeSelf);
    }

    [Fact]
    public void DistanceRecallCountsThePathAndCountsAgainOnReuse () {
        OPexit exit = Scenes.BuildSpawner("distance", 1, 0);
        GameObject ball = exit.Pool._ArrayObjects[0];
        exit.Spawn();
        ball.transform.position = new Vector3(0, 0, 0.6f);
        Scenes.Run(1);
        Assert.True(ball.activeSelf);
        // Back at its start, but 1.2 travelled.
        ball.transform.position = Vector3.zero;
        Scenes.Run(1);
        Assert.False(ball.activeSelf);
        // Neither the jump to where the ball was parked nor the one to the moved spawner counts.
        exit.transform.position = new Vector3(0, 0, 5);
        ReuseFirstBall(exit);
        Assert.True(ball.activeSelf);
    }

    [Fact]
    public void SpawnerPushesAlongItsForwardAxisAndAReusedBodyStartsFromRest () {
        OPexit pushed = Scenes.BuildSpawner("none", 0, 100);
        // A quarter turn about y points forward along +x.
        pushed.transform.rotation = new Quaternion { y = (float)Math.Sqrt(0.5), w = (float)Math.Sqrt(0.5) };
        OPexit still = Scenes.BuildSpawner("none", 0, 0);
        still.transform.position = new Vector3(0, 0, 5);
        // The fourth spawn reuses the first ball, which moves at 2 units/s, not 4.
        for (int i = 0; i < 4; i++) {
            pushed.Spawn();
        }
        still.Spawn();
        Scenes.Run(30);
        Vector3 position = pushed.Pool._ArrayObjects[0].transform.position;
        Assert.Equal(1, position.x, 3);
        Assert.Equal(0, position.z, 3);
        Assert.Equal(new Vector3(0, 0, 5), still.Pool._ArrayObjects[0].transform.position);
    }

    [Fact]
    public void ReusedKinematicBodyKeepsItsVelocity () {
        GameObject sample = new GameObject("Ball");
        sample.AddComponent<Rigidbody>().isKinematic = true;
        OPbase pool = Scenes.Pool(sample, 1);
        pool.gameObject.SetActive(true);
        pool.Get().rigidbody.velocity = new Vector3(0, 0, 2);
        Assert.Equal(new Vector3(0, 0, 2), pool.Get().rigidbody.velocity);
    }

    // Spawns until the pool hands the first ball out again, then runs one frame.
    static void ReuseFirstBall (OPexit exit) {
        for (int i = 0; i < 3; i++) {
            exit.Spawn();
        }
        Scenes.Run(1);
    }
}
