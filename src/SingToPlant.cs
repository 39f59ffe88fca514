using UnityEngine;

/// <summary>
/// While singing, plants near the camera rig's pivot grow faster.
/// </summary>
public class SingToPlant : MonoBehaviour
{
	public float singingDistance = 5;
	public GameObject plantParent;

	private bool singing = false;

	public void startSinging()
	{
		singing = true;
	}

	public void stopSinging()
	{
		singing = false;
		foreach(Plant plant in plantParent.GetComponentsInChildren<Plant>())
		{
			plant.singingHasStopped();
		}
	}

	void Update()
	{
		if(singing)
		{
			// The camera rig pivots on the CameraViewSetter's parent.
			Vector3 pivot = Camera.main.GetComponent<CameraViewSetter>().transform.parent.position;
			foreach(Plant plant in plantParent.GetComponentsInChildren<Plant>())
			{
				if(Vector3.Distance(plant.transform.position, pivot) <= singingDistance)
				{
					plant.isBeingSungTo();
				}
			}
		}
	}
}
