/*
 * Fills the deletion confirmation with the plant's sprite and name, preferring the personal name
 * to the scientific one.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmPlantDeletionUI : MonoBehaviour {

    public Image graphic;
    public Text plantName;
    public GameObject chooseMama;

    public void setup(Plant p)
    {
        plantName.text = p.scientificName;
        // Only an exactly empty personal name falls back to the scientific name.
        if(p.personalName != string.Empty)
        {
            plantName.text = p.personalName;
        }
        graphic.sprite = p.uiSprite;
    }
}
