/*
 * Fills a catalogue panel for one plant: Awake caches the description text, and loadInfo writes
 * it, the scientific name and a price line into the UI fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlantEncyclopedia : MonoBehaviour
{
	public string scientificName;
	public string cost;
	public float costf = 0.09f;
	
	public float mobileCost;
	
	public float zoomInHeight;
	public int quantity = 1;
	public int mobileQuantity;
	
	public TextAsset plantInfoSource;
	private string plantDescription;

	public Text descriptionBox;
	public Text scientificNameBox;
	public Text costBox;
	
	public PlantType planttype;

	void Awake() {
		plantDescription = plantInfoSource.text;
	}
	
	public void loadInfo() {
		descriptionBox.text = plantDescription;
		scientificNameBox.text = scientificName;
		// A paid plant shows a free line when AppOfTheDayNurseryCount.canRedeem() allows it, or
		// else the mobile quantity and price in the culture's currency format.
		if(costf > 0) {
			if(AppOfTheDayNurseryCount.canRedeem()) {
				costBox.text = string.Format("Get {0} for FREE!", mobileQuantity);
			} else {
				costBox.text = string.Format("Buy {0} for {1:C2}", mobileQuantity, mobileCost);
			}
		} else {
			costBox.text = "Free once per week!";
		}
	}
}
