/*
 * Persistent object that turns off fullscreen, keeps the screen from sleeping and maps the Escape
 * (Android back) key to navigation. It survives scene loads, so this one Update handles Back in
 * every scene: Nursery goes to Pot, the three selection scenes hand off to Back, Pot asks
 * UIManager to step back, and any other scene toggles the close-app prompt.
 */
using UnityEngine;

public class AndroidSettings : MonoBehaviour {

    public GameObject closeAppCanvas;

    void Awake()
    {
        Screen.fullScreen = false;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        DontDestroyOnLoad(this.gameObject);
    }
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
        {
            string current = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
            if (current == "Nursery")
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene("Pot");
            }
            else if(current == "NameSelection" || current == "PlantSelection" || current == "PotSelection")
            {
                FindObjectOfType<Back>().backPressed();
            }
            else if(current == "Pot")
            {
                UIManager m = FindObjectOfType<UIManager>();
                // Only STILL and OPEN_MENU count as Pot's top level. In any other state, Back
                // undoes that state instead of offering to quit. If no UIManager is found, the
                // prompt is toggled.
                if(m != null && m.state != UIManager.State.STILL && m.state != UIManager.State.OPEN_MENU)
                {
                    m.goBack();
                }
                else
                {
                    closeAppCanvas.SetActive(!closeAppCanvas.activeSelf);
                }
            }
            else
            {
                closeAppCanvas.SetActive(!closeAppCanvas.activeSelf);
            }
        }
	}

    public void CloseApp()
    {
        Application.Quit();
    }
}
