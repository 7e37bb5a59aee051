/*
 * Sinks its object 1.5 units below its Awake position, each frame closing a 0.5 × deltaTime share
 * of the remaining gap, then snaps into place within 0.05 and removes only this component.
 */
using UnityEngine;

public class HeightDecreaser : MonoBehaviour {
    Vector3 targetHeight;

    void Awake () {
        targetHeight = gameObject.transform.position - Vector3.up * 1.5f;
    }

    void Update () {
        gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, targetHeight, 0.5f * Time.deltaTime);
        if (Vector3.Distance(gameObject.transform.position, targetHeight) < .05f) {
            gameObject.transform.position = targetHeight;
            Destroy(this);
        }
    }
}
