using UnityEngine;

public class DisableOnMobile : MonoBehaviour {

    public bool justDisableComponents;
    /// <summary>
    /// notIOS is not read here.
    /// </summary>
    public bool notIOS;

	void Start () {
        if (justDisableComponents) {
            // Also disables this component itself, since it is one of the MonoBehaviours found.
            foreach (MonoBehaviour mn in GetComponents<MonoBehaviour>()) {
                mn.enabled = false;
            }
        } else {
            gameObject.SetActive(false);
        }
	}

}
