/*
 * Builds a square grid of pooled pillars and carves a maze into it with a randomized depth-first
 * walk, one step per frame. GenerateMaze sizes and fills the grid and starts the walk at (2,2);
 * Update then runs Passage while isGenerating is true. Blocked marks both the fixed border and
 * cells already carved, so the walk never re-enters them, and carving a cell sinks its pillar
 * through HeightDecreaser.
 */
using UnityEngine;
using System.Collections.Generic;

public class MazeGenerator : MonoBehaviour {

    public OPbase PoolPillars;

    Cell[,] Grid;
    int currentSize;
    public bool isGenerating = false;
    Cell currentCell; 
    List<Cell> matListCell;
    int matRand;
    int matXAve;
    int matZAve;
    Cell matCell;
    Vector3 matVector3 = Vector3.zero;

    void Awake () {
        matListCell = new List<Cell>();
    }
	
	void Update () {
        if (isGenerating) {
            Passage();
        }
	}

    /// <summary>
    /// The side is made odd and padded by four, e.g. Size 50 gives 51 then 55, so walk cells sit at
    /// even indices from 2 to side minus 3.
    /// </summary>
    public void GenerateMaze(int size) {
        currentSize = size;

        if (currentSize < 1) {
            currentSize = 1;
        }

        if (currentSize % 2 == 0) {
            currentSize++;
        }

        currentSize += 4;

        // With Number 1000 and side 55, 1000/55 gives 18, which is then reduced to 17.
        if (currentSize > PoolPillars.Number / currentSize) {
            currentSize = PoolPillars.Number / currentSize;
            // The capped side is kept odd and at least five, so the walk from (2,2) stays inside
            // the grid and reaches its last column.
            if (currentSize % 2 == 0) {
                currentSize--;
            }
            if (currentSize < 5) {
                currentSize = 5;
            }
        }

        Grid = new Cell[currentSize, currentSize];

        for (int x = 0; x < currentSize; x++) {
            for (int z = 0; z < currentSize; z++) {
                Cell cell = new Cell();

                cell.xPos = x;
                cell.zPos = z;
                matVector3.x = x - currentSize / 2f;
                matVector3.y = 0;
                matVector3.z = z - currentSize / 2f;
                cell.Position = matVector3;

                Grid[x, z] = cell;

                // The outer ring is blocked without a pillar, the next ring is blocked with one as
                // the maze's wall, and inner cells get pillars that carving can lower.
                if (x == 0 || x == currentSize - 1 || z == 0 || z == currentSize - 1) {
                    cell.Blocked = true;
                }
                else if (x == 1 || x == currentSize - 2 || z == 1 || z == currentSize - 2) {
                    cell.Pillar = PoolPillars.Get(matVector3);
                    cell.Blocked = true;
                }
                else {
                    cell.Pillar = PoolPillars.Get(matVector3);
                }
            }
        }

        currentCell = Grid[2, 2];
        isGenerating = true;
    }

    /// <summary>
    /// Each call is one step: carve the current cell, gather unvisited cells two steps away, then
    /// carve toward a random one or backtrack through Father; backtracking at (2,2), whose Father
    /// is null, ends generation.
    /// </summary>
    void Passage() {
        if (!currentCell.Blocked) {
            BlockCell(currentCell);
        }

        matListCell.Clear();

        // Steps of two stay inside the grid because the blocked border rings are never entered;
        // from x=2, x-2 reaches border index 0, which is skipped.
        if (!Grid[currentCell.xPos + 2, currentCell.zPos].Blocked) {
            matListCell.Add(Grid[currentCell.xPos + 2, currentCell.zPos]);
        }
        
        if (!Grid[currentCell.xPos - 2, currentCell.zPos].Blocked) {
            matListCell.Add(Grid[currentCell.xPos - 2, currentCell.zPos]);
        }
        
        if (!Grid[currentCell.xPos, currentCell.zPos + 2].Blocked) {
            matListCell.Add(Grid[currentCell.xPos, currentCell.zPos + 2]);
        }

        if (!Grid[currentCell.xPos, currentCell.zPos - 2].Blocked) {
            matListCell.Add(Grid[currentCell.xPos, currentCell.zPos - 2]);
        }

        if (matListCell.Count > 0) {
            matRand = Random.Range(0, matListCell.Count);

            matCell = matListCell[matRand];

            // The midpoint is the wall between two walk cells; from (2,2) to (4,2) it is (3,2).
            matXAve = (currentCell.xPos + matCell.xPos) / 2;
            matZAve = (currentCell.zPos + matCell.zPos) / 2;

            BlockCell(Grid[matXAve, matZAve]);

            matCell.Father = currentCell;
            currentCell = matCell;
        } else {
            if (currentCell.Father != null) {
                currentCell = currentCell.Father;
            }
            else {
                isGenerating = false;
            }
        }
    }

    void BlockCell(Cell cell) {
        cell.Blocked = true;
        cell.Pillar.AddComponent<HeightDecreaser>();
    }
}

public class Cell {
    public int xPos;
    public int zPos;
    public Vector3 Position;
    public bool Blocked;
    public Cell Father;
    public GameObject Pillar;
}
