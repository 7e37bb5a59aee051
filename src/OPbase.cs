/*
 * Keeps a fixed array of Number inactive copies of Sample and hands them out in round-robin order.
 * Awake makes sure Sample carries an OPobject, creates the copies, optionally attaches a time or
 * distance recall component, and picks a get strategy by whether Sample has a non-kinematic
 * rigidbody. Get activates the next copy and calls its OPobject.Enter; Remove and RemoveAll call
 * Exit, park the object at _returnVector and deactivate it. The strategy classes share the pool's
 * _ArrayObjects and _iCounter through their script field.
 */
using UnityEngine;

public class OPbase : MonoBehaviour {

    public string Name = "N/D";
    public GameObject Sample;
    public int Number;
    public bool RecallBaseOnTime;
    public float RecallTime = 1f;
    public bool RecallBaseOnDistance;
    public float RecallDistance = 1f;
    [HideInInspector]
    public GameObject[] _ArrayObjects;
    /// <summary>
    /// Counts every Get across the pool's life; its remainder by Number picks the next slot, so
    /// slots cycle 0, 1, …, Number-1, 0.
    /// </summary>
    [HideInInspector]
    public int _iCounter;
    /// <summary>
    /// Removed objects are parked at this far-off point while inactive.
    /// </summary>
    [HideInInspector]
    public Vector3 _returnVector = new Vector3 (-9999, -9999, -9999);

    private OPbaseGetState _GS;

    void Awake () {
        // Number is forced to at least one so the array and the modulo in Get have a non-zero
        // size.
        if (Number <= 0) {
            Number = 1;
        }
        _ArrayObjects = new GameObject[Number];
        GenerateOPobjectScript();
        string tName = CheckName();
        // When both recall flags are set, only the time branch runs because it is tested first.
        if (!RecallBaseOnTime && !RecallBaseOnDistance) {
            for (int i = 0; i < Number; i++) {
                // Every copy is made while Sample is still active and after
                // GenerateOPobjectScript, so each copy carries an OPobject.
                GameObject temp = (GameObject)Instantiate(Sample, transform.position, Quaternion.identity);
                temp.name = tName;
                _ArrayObjects[i] = temp;
                temp.GetComponent<OPobject>()._scriptPool = this;
                temp.SetActive(false);
            }
        }
        else if (RecallBaseOnTime) { 
            for (int i = 0; i < Number; i++) {
                GameObject temp = (GameObject)Instantiate(Sample, transform.position, Quaternion.identity);
                temp.name = tName;
                _ArrayObjects[i] = temp;
                OPobject OPtemp = temp.GetComponent<OPobject>();
                OPtemp._scriptPool = this;
                OPtemp.ExtendEnter = true;
                OPtemp.ExtendendEnterTipe = 1;
                temp.SetActive(false);
                // The copy is already inactive here, so the recall component's Update only runs
                // once Get activates it.
                temp.AddComponent<OPdestroyDefaultTime>();
                temp.GetComponent<OPdestroyDefaultTime>().TimeToDestroy = RecallTime;
            }
        }
        else if (RecallBaseOnDistance) { 
            for (int i = 0; i < Number; i++) {
                GameObject temp = (GameObject)Instantiate(Sample, transform.position, Quaternion.identity);
                temp.name = tName;
                _ArrayObjects[i] = temp;
                OPobject OPtemp = temp.GetComponent<OPobject>();
                OPtemp._scriptPool = this;
                OPtemp.ExtendEnter = true;
                OPtemp.ExtendendEnterTipe = 2;
                temp.SetActive(false);
                temp.AddComponent<OPdestroyDefaultDistance>();
                temp.GetComponent<OPdestroyDefaultDistance>().DistanceToDestroy = RecallDistance;
            }
        }
        // A non-kinematic body gets the strategy that zeroes velocity on reuse, so a recycled copy
        // does not keep its old momentum.
        if (Sample.rigidbody != null) {
            if (!Sample.rigidbody.isKinematic) {
                _GS = new OPbaseGetDefaultRigOn(this);
            }
            else {
                _GS = new OPbaseGetDefaultRigOff(this);
            }
        }
        else {
            _GS = new OPbaseGetDefaultRigOff(this);
        }
        // Sample is hidden only after every copy has been cloned from it.
        Sample.SetActive(false);
    }

    /// <summary>
    /// The chosen copy is not checked for being in use; with Number 3, the fourth call returns the
    /// same object as the first, active or not.
    /// </summary>
    public GameObject Get() {
        GameObject temp = _GS.Get();
        temp.GetComponent<OPobject>().Enter();
        return temp;
    }

    public GameObject Get (Vector3 pos) {
        GameObject temp = _GS.Get();
        temp.transform.position = pos;
        temp.GetComponent<OPobject>().Enter();
        return temp;
    }
    
    public GameObject Get (Vector3 pos, Quaternion rot) {
        GameObject temp = _GS.Get();
        temp.transform.position = pos;
        temp.transform.rotation = rot;
        temp.GetComponent<OPobject>().Enter();
        return temp;
    }
    
    /// <summary>
    /// Exit runs before the object is moved and deactivated, so exit behaviour still sees it at its
    /// last position.
    /// </summary>
    public void Remove (GameObject obj) {
        obj.GetComponent<OPobject>().Exit();
        obj.transform.position = _returnVector;
        obj.SetActive(false);
    }
    
    public void RemoveAll () {
        for (int i = 0; i < Number; i++) {
            GameObject obj = _ArrayObjects[i];
            // Only active copies are returned, so inactive ones do not get a second Exit.
            if (obj.activeSelf) {
                obj.GetComponent<OPobject>().Exit();
                obj.transform.position = _returnVector;
                obj.SetActive(false);
            }
        }
    }

    private string CheckName() {
        // A Name left at "N/D" means the copies take "(clone)" plus the Sample's name.
        if (!Name.Equals("N/D")) {
            return Name;
        }
        else 
        {
            return "(clone)" + Sample.name;
        }
    }
    
    private void GenerateOPobjectScript () {
        OPobject temp = Sample.GetComponent<OPobject>();
        if (temp == null) {
            Sample.AddComponent<OPobject>();
        }
    }

    private void ErrorCheckOnSample() {
        OPobject temp = Sample.GetComponent<OPobject>();
        if (temp == null) {
            Debug.LogWarning("Missing script OPobject on Sample");
        }
    }

}

public abstract class OPbaseGetState {

    public OPbase script;
    
    public abstract GameObject Get ();
}

public class OPbaseGetDefaultRigOff : OPbaseGetState {
    
    public OPbaseGetDefaultRigOff (OPbase scr) {
        script = scr;
    }
    
    public override GameObject Get() {
        // The slot wraps with the modulo; e.g. with Number 4 and _iCounter 9 the copy at index 1
        // is returned.
        GameObject temp = script._ArrayObjects[script._iCounter % script.Number];
        temp.SetActive(true);
        script._iCounter += 1;
        return temp;
    }
}

public class OPbaseGetDefaultRigOn : OPbaseGetState {
    
    public OPbaseGetDefaultRigOn (OPbase scr) {
        script = scr;
    }
    
    public override GameObject Get() {
        GameObject temp = script._ArrayObjects[script._iCounter % script.Number];
        temp.SetActive(true);
        temp.rigidbody.velocity = Vector3.zero;
        temp.rigidbody.angularVelocity = Vector3.zero;
        script._iCounter += 1;
        return temp;
    }
}
