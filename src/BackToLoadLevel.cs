/*
 * Loads the Pot scene by name whenever loadPotScene is called.
 */
using UnityEngine;

public class BackToLoadLevel : MonoBehaviour {

    public void loadPotScene()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Pot");
    }
}
