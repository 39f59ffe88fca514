/*
 * A persistent singleton component that carries the player's environment, pot and plant choices,
 * the pot name, key flags and the current Process state from scene to scene. The first instance to
 * wake claims the static slot, survives scene loads, starts IDLE and is filled by
 * DataManager.LoadLocks, while any later copy destroys itself. The begin methods only switch the
 * Process value. The goBack methods copy the original fields back into the live ones, so they only
 * undo a choice if those originals were filled before it changed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
internal class Lock {
    public Dictionary<string, object> keys;
}

[Serializable]
internal class Settings {
    public Dictionary<string, object> dict;
}

[Serializable]
internal class SC { // SC = Seed Count
    public Dictionary<PlantType, int> sc;
}

[Serializable]
internal class PlanterData {
	public Dictionary<string,object> dict;
	
}

[Serializable]
internal class PlantData {
	public Dictionary<string,object> dict;
	
}

[Serializable]
internal class GrassData {
    public Dictionary<string, object> dict;

}

public class DataPasser : MonoBehaviour
{
    public int EnviromentNumber;
    public int PotSelection;
    public int PlantSelection;
    public int originalPotSelection;
    public int originalEnviromentNumber;
    public string PotName = string.Empty;
    public string originalPotName;
    public bool hasCatKey;
    public bool hasAptKey;
    public bool hasGroveKey;
    public DateTime lastFreeSeedling;

    public enum Process {
        START,
        IDLE,
        REPOT,
        ENVIROMENT,
        RESTART
    }

    public Process process;

    #region PASSER_STUFF
    private static DataPasser instance_;
    /// <summary>
    /// Lazily falls back to a scene search when no Awake has run yet, and returns null if no
    /// DataPasser exists anywhere.
    /// </summary>
    public static DataPasser instance {
        get {
            if (instance_ == null)
                instance_ = (DataPasser) GameObject.FindObjectOfType(typeof(DataPasser));
            return instance_;
        }
    }

    void Awake () {
        // A copy arriving with a later scene is destroyed before it can overwrite the surviving
        // instance or reload locks.
        if (instance_ != null && instance_ != this) {
            Destroy(gameObject);
            return;
        }
        instance_ = this;
        DontDestroyOnLoad(gameObject);
        process = Process.IDLE;
        // Runs after instance_ is assigned, so anything this call reaches through the instance
        // property finds this object.
        DataManager.LoadLocks(this);
    }

    public void beginRepotProcess () {
        process = Process.REPOT;
    }

    public void beginEnviromentProcess () {
        process = Process.ENVIROMENT;
    }

    public void goBackFromNameSelect () {
        PotName = originalPotName;
    }

    public void goBackFromPotSelect () {
        PotSelection = originalPotSelection;
        EnviromentNumber = originalEnviromentNumber;
        process = Process.IDLE;
    }

    #endregion

}
