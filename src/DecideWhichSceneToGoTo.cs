/*
 * One frame after Awake, picks the first scene. It goes to Pot when planterInfo.dat exists,
 * otherwise to the app-of-the-day intro when that is enabled and a promo is running, otherwise to
 * Title. The last two paths store AOTD as 0 or 5 in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;
using System.Collections;

public class DecideWhichSceneToGoTo : MonoBehaviour {

    public bool considerAppOfTheDay;

	void Awake () {
        StartCoroutine(waitLoad());
    }

    IEnumerator waitLoad() {
        // Waits one frame, so objects in this scene finish their first-frame setup before it is
        // replaced.
        yield return null;

        if (File.Exists(Application.persistentDataPath + "/planterInfo.dat"))
            SceneManager.LoadScene("Pot");
        else if (considerAppOfTheDay && AppOfTheDay.isPromo()) {
            // app of the day.
            PlayerPrefs.SetInt("AOTD", 0);
            PlayerPrefs.Save();
            SceneManager.LoadScene("AppOfTheDayIntro");
        }
        else {
            PlayerPrefs.SetInt("AOTD", 5);
            PlayerPrefs.Save();
            SceneManager.LoadScene("Title");
        }
    }

}
