/*
 * Spawns an object from its Pool at this transform's position and rotation; when AddForce is set,
 * it also pushes the spawned object along this transform's forward axis, scaled by Force.
 */
using UnityEngine;

public class OPexit : MonoBehaviour {
    
    public OPbase Pool;
    public bool AddForce;
    public float Force;
    
    private OPexitSpawnState _ST;
    
    /// <summary>
    /// The strategy is picked once in Awake, so changing AddForce afterwards has no effect on
    /// Spawn.
    /// </summary>
    void Awake () {
        if (AddForce) {
            _ST = new OPexitSpawnDefaultForceOn(this);
        }
        else {
            _ST = new OPexitSpawnDefaultForceOff(this);
        }
    }
    
    public void Spawn () {
        _ST.Spawn();
    }
    
}

public abstract class OPexitSpawnState {

    public OPexit script;

    public abstract void Spawn();
}

public class OPexitSpawnDefaultForceOff : OPexitSpawnState {

    public OPexitSpawnDefaultForceOff(OPexit scr) {
        script = scr;
    }

    public override void Spawn() {
        script.Pool.Get(script.gameObject.transform.position, script.gameObject.transform.rotation);
    }
}

public class OPexitSpawnDefaultForceOn : OPexitSpawnState {

    public OPexitSpawnDefaultForceOn (OPexit scr) {
        script = scr;
    }

    public override void Spawn() {
        GameObject temp = script.Pool.Get(script.gameObject.transform.position, script.gameObject.transform.rotation);
        // This path requires the pooled objects to carry a Rigidbody.
        temp.rigidbody.AddForce(script.transform.forward * script.Force);
    }
}
