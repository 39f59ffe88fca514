using UnityEngine;

/// <summary>
/// Makes plants from the scene's prefabs, one per variety, under the plant parent.
/// </summary>
public class PlantManager : MonoBehaviour
{
	public Plant[] plantPrefabs;
	public GameObject plantParent;
	public Material ghostMaterial;
	public int starterPlantCount = 5;

	/// <summary>
	/// Null when the scene has no prefab of that variety.
	/// </summary>
	public Plant instantiate(PlantType plantType)
	{
		foreach(Plant prefab in plantPrefabs)
		{
			if(prefab.variety == plantType)
			{
				Plant plant = Instantiate(prefab);
				plant.transform.SetParent(plantParent.transform, false);

				// The flower is inactive in the prefab, so it is looked up with inactive children;
				// the plant's animator is the model's, not the flower's.
				plant.plantFlower = plant.GetComponentInChildren<PlantFlower>(true);
				foreach(Animator a in plant.GetComponentsInChildren<Animator>())
				{
					if(plant.plantFlower == null || a != plant.plantFlower.flower)
					{
						plant.animator = a;
						break;
					}
				}
				return plant;
			}
		}
		return null;
	}

	public Plant makeGhost(PlantType plantType)
	{
		Plant plant = instantiate(plantType);
		plant.Ghost(ghostMaterial);
		return plant;
	}

	public void RandomizePlantLayout()
	{
		PlantType plantType = EnumPlantValues.allPlantTypes[FindObjectOfType<DataManager>().plantSelection];
		for(int i = 0; i < starterPlantCount; i++)
		{
			Plant plant = instantiate(plantType);
			if(plant != null && !plant.findAGoodPlaceToGrow())
			{
				// Destroy waits for the end of the frame; taken out now so this frame's setup and save skip it.
				plant.transform.SetParent(null);
			}
		}
	}

	public void PlantLayoutAccepted()
	{
		foreach(Plant plant in plantParent.GetComponentsInChildren<Plant>())
		{
			plant.setup(plant.firstStart);
		}
		FindObjectOfType<DataManager>().PlantLayoutAccepted();
	}
}
