/*
 * At Awake, asks the MazeGenerator on the same object for a maze of side Size.
 */
using UnityEngine;

public class Manager : MonoBehaviour {
    MazeGenerator scriptMazeGenerator;

    public int Size = 50;

    void Awake () {
        scriptMazeGenerator = gameObject.GetComponent<MazeGenerator>();

        scriptMazeGenerator.GenerateMaze(Size);
    }
}
