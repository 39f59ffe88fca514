using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes grass tufts inside the pot's rim, away from the planted plants it is told about.
/// </summary>
public class GrassManager : MonoBehaviour
{
	public Grass grassPrefab;
	public GameObject plantParent;
	public float rimRadius = 3f;

	private const int PLACEMENT_TRIES = 10;

	private List<Plant> plants = new List<Plant>();

	public Grass instantiate()
	{
		return Instantiate(grassPrefab);
	}

	public void makeGrass(bool firstStart)
	{
		Grass grass = instantiate();
		grass.transform.SetParent(plantParent.transform, false);

		// A few random spots are tried; if none is clear the last one is kept.
		for(int i = 0; i < PLACEMENT_TRIES; i++)
		{
			float angle = Random.Range(0f, 2 * Mathf.PI);
			float dist = Mathf.Sqrt(Random.Range(0f, 1f)) * rimRadius;
			grass.transform.localPosition = new Vector3(Mathf.Cos(angle) * dist, 0, Mathf.Sin(angle) * dist);
			if(isClear(grass.transform.position))
			{
				break;
			}
		}

		grass.setup(firstStart);
	}

	private bool isClear(Vector3 position)
	{
		foreach(Plant plant in plants)
		{
			Vector3 offset = plant.transform.position - position;
			offset.y = 0;
			float radius = plant.GetComponent<SphereCollider>().radius * plant.transform.localScale.x;
			if(offset.magnitude < radius)
			{
				return false;
			}
		}
		return true;
	}

	public void addPlant(Plant plant)
	{
		plants.Add(plant);
	}

	public void removePlant(Plant plant)
	{
		plants.Remove(plant);
	}
}
