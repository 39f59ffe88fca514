/*
 * At Start on a mobile platform, disables either each MonoBehaviour on this object, this one
 * included, or the whole object. Desktop is left untouched, and so is iOS when notIOS is set.
 */
using UnityEngine;

public class DisableOnMobile : MonoBehaviour {

    public bool justDisableComponents;
    /// <summary>
    /// Leaves the object as it is on iOS.
    /// </summary>
    public bool notIOS;

	void Start () {
        if (!Application.isMobilePlatform || (notIOS && Application.platform == RuntimePlatform.IPhonePlayer))
            return;
        if (justDisableComponents) {
            foreach (MonoBehaviour mn in GetComponents<MonoBehaviour>()) {
                mn.enabled = false;
            }
        } else {
            gameObject.SetActive(false);
        }
	}

}
