/*
 * Holds per-object enter and exit strategies that the pool calls when it hands an object out or
 * takes it back. Awake picks the enter strategy from ExtendEnter and ExtendendEnterTipe: type 1
 * resets the time recall counter, type 2 resets the travelled distance and both stored positions,
 * and any other type does nothing. Exit has only the no-op strategy.
 */
using UnityEngine;

public class OPobject : MonoBehaviour {
    
    public bool ExtendEnter;
    public int ExtendendEnterTipe;
    public bool ExtendExit;
    public int ExtendedExitTipe;
    
    [HideInInspector]
    public OPbase _scriptPool;
    
    private OPobjectEnter _ENS;
    private OPobjectExit _EXS;
    
    /// <summary>
    /// The flags are read once here, so the strategies reflect their values at the time Awake runs,
    /// not later edits.
    /// </summary>
    void Awake() {
        if (!ExtendEnter) {
            _ENS = new OPobjectEnterDefault(this);
        }
        else {
            switch (ExtendendEnterTipe) {
                case 1: _ENS = new OPobjectEnterTime(this);
                    break;
                case 2: _ENS = new OPobjectEnterDistance (this);
                    break;
                default: _ENS = new OPobjectEnterDefault(this);
                    break;
            }
        }
        if (!ExtendExit) {
            _EXS = new OPobjectExitDefault(this);
        }
        else {
            // Every exit type falls through to the default no-op.
            switch (ExtendedExitTipe) {
                default: _EXS = new OPobjectExitDefault(this);
                    break;
            }
        }
    }
    
    public void Enter () {
        _ENS.Enter();
    }
    
    public void Exit () {
        _EXS.Exit();
    }
}

public abstract class OPobjectEnter {
    
    public OPobject script;
    
    public abstract void Enter();
}

public class OPobjectEnterDefault : OPobjectEnter {
    
    public OPobjectEnterDefault (OPobject scr) {
        script = scr;
    }
    
    public override void Enter() {}
}

public class OPobjectEnterTime : OPobjectEnter {
    
    public OPobjectEnterTime (OPobject scr) {
        script = scr;
    }
    
    public override void Enter() {
        script.GetComponent<OPdestroyDefaultTime>().Timer = 0;
    }
}

public class OPobjectEnterDistance : OPobjectEnter {
    
    public OPobjectEnterDistance (OPobject scr) {
        script = scr;
    }
    
    public override void Enter() {
        OPdestroyDefaultDistance temp = script.GetComponent<OPdestroyDefaultDistance>();
        temp.TraveledDistance = 0;
        // Setting both positions to the current one keeps the next Update from counting the jump
        // from the object's previous spot.
        temp.oldPos = temp.newPos = script.transform.position;
    }
}

public abstract class OPobjectExit {
    
    public OPobject script;
    
    public abstract void Exit();
}

public class OPobjectExitDefault : OPobjectExit {
    
    public OPobjectExitDefault (OPobject scr) {
        script = scr;
    }
    
    public override void Exit() {}
}
