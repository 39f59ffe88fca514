/*
 * A selectable plant option in the replenish UI. select shrinks the previously selected option,
 * enlarges this one to 90 px, shows its given name and registers it with ReplenishUI. deSelect
 * restores 70 px and blanks the name label.
 */
using UnityEngine;
using UnityEngine.UI;

public class Choose : MonoBehaviour {

    public ReplenishUI replenishUI;
    public PlantType variety;
    public Text plantName;
    public string givenName;
    public const int smallsize = 70;
    public const int bigsize = 90;

	public void select () {
	    // If this option is already the selected one, it is deselected and then reselected, so it
	    // ends up enlarged with its name shown.
	    if(replenishUI.selectedPlant != null)
        {
            replenishUI.selectedPlant.deSelect();            
        }
        plantName.text = givenName;
        GetComponent<RectTransform>().sizeDelta = new Vector2(bigsize,bigsize);
        replenishUI.setSelectedPlant(this);
    }

    public void deSelect()
    {
        GetComponent<RectTransform>().sizeDelta = new Vector2(smallsize, smallsize);
        plantName.text = string.Empty;
    }

}
