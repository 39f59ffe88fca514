/*
 * Fills the post-purchase popup with the bought plant types. setup assigns the given types to each
 * display slot in order, then copies the sprite and scientific name from the matching encyclopedia
 * entry.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class SeedlingPopup : MonoBehaviour {
	
	[Serializable]
	public class PostPurchasePlantDisplay
	{
		public Image plantImage;
		public Text plantName;
		public PlantType plantType;
	}

	public PostPurchasePlantDisplay[] x1plants;
	public PostPurchasePlantDisplay[] x2plants;

	public void setup(PlantType[] PT1s, PlantType[] PT2s, RectTransform[] _plants)
	{

		// Slot i takes PT1s[i], so the array needs at least as many entries as there are slots.
		for(int i = 0; i < x1plants.Length; i++)
		{
			x1plants[i].plantType = PT1s[i];
			
			// Entries named "Random" are skipped so each slot shows a concrete plant.
			RectTransform rt = Array.Find(_plants, r => r.GetComponent<PlantEncyclopedia>() != null
			    && r.GetComponent<PlantEncyclopedia>().planttype == x1plants[i].plantType
			    && r.GetComponent<PlantEncyclopedia>().scientificName != "Random");
			x1plants[i].plantImage.sprite = rt.GetComponent<Image>().sprite;
			x1plants[i].plantName.text = rt.GetComponent<PlantEncyclopedia>().scientificName;
			
		}
		
		
		for(int i = 0; i < x2plants.Length; i++)
		{
			x2plants[i].plantType = PT2s[i];
			RectTransform rt = Array.Find(_plants, r => r.GetComponent<PlantEncyclopedia>() != null
			                              && r.GetComponent<PlantEncyclopedia>().planttype == x2plants[i].plantType
			                              && r.GetComponent<PlantEncyclopedia>().scientificName != "Random");
			x2plants[i].plantImage.sprite = rt.GetComponent<Image>().sprite;
			x2plants[i].plantName.text = rt.GetComponent<PlantEncyclopedia>().scientificName;
		}
	}


}
