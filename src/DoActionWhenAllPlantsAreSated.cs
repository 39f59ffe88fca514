/*
 * Each frame, invokes action once every Plant found under plantParent at Start has water at or
 * above Plant.SATED.
 */
using UnityEngine;
using UnityEngine.Events;

public class DoActionWhenAllPlantsAreSated : MonoBehaviour
{
	public UnityEvent action;
	public GameObject plantParent;

	private Plant[] _plants;

	private void Start() {
		_plants = plantParent.GetComponentsInChildren<Plant>();
	}

	// Update is called once per frame
	void Update()
	{
		foreach (Plant p in _plants) {
			if (p.water < Plant.SATED)
				return;
		}
		// Fires again every frame while all plants stay sated, and at once if there are no plants.
		action.Invoke();
	}
}
