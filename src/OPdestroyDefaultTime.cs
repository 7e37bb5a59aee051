/*
 * Accumulates frame time and returns the object to its pool once Timer passes TimeToDestroy.
 */
using UnityEngine;

public class OPdestroyDefaultTime : MonoBehaviour {
    public float TimeToDestroy;
    public float Timer;

    void Update () {
        Timer += Time.deltaTime;
        if (Timer > TimeToDestroy) {
            gameObject.GetComponent<OPobject>()._scriptPool.Remove(gameObject);
        }
    }
}
