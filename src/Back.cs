/*
 * Back-button handler for the selection scenes. It first destroys every registered object. In
 * environment or repot flows it undoes DataPasser's selection steps and loads build index 6.
 * Otherwise it loads the previous build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Back : MonoBehaviour {

    public GameObject[] objectsThatWantDeletion;
    DataPasser dataPasser;

	// Use this for initialization
	void Start ()
    {
        // dataPasser is looked up in Start, so backPressed depends on Start having run and on a
        // DataPasser existing.
        dataPasser = FindObjectOfType<DataPasser>();
	}	
	
	public void backPressed()
    {
        foreach (GameObject a in objectsThatWantDeletion)
            Destroy(a);
        
        if (dataPasser.process == DataPasser.Process.ENVIROMENT || dataPasser.process == DataPasser.Process.REPOT)
        {
            
            if (SceneManager.GetActiveScene().name == "PotSelection" || SceneManager.GetActiveScene().name == "PlantSelection")
            {
                dataPasser.goBackFromPotSelect();
            }
            else if(SceneManager.GetActiveScene().name == "NameSelection")
            {
                // From NameSelection both the pot and the name selection are undone, pot first.
                // From pot or plant selection only the pot selection is undone.
                dataPasser.goBackFromPotSelect();
                dataPasser.goBackFromNameSelect();
            }
            SceneManager.LoadScene(6);
        }
        else {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
        }
    }
}
