/*
 * Shows a restart button only when the plant parent holds no living plant, checked every half
 * second. openConfirmation reveals the confirmation panel, and beginRestartProcess marks the
 * DataPasser for restart before loading the PotSelection scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class RestartPotConfirmation : MonoBehaviour {
	
	public Image background;
	
	public GameObject rest;
	
	public GameObject plantParent;

	public GameObject button;
	
	void Start()
	{
		StartCoroutine(plantCheck());
	}
	
	IEnumerator plantCheck()
	{
		// This loop runs for the object's lifetime.
		while(true)
		{
			yield return new WaitForSeconds(0.5f);
			
			Plant[] plants = plantParent.GetComponentsInChildren<Plant>();
			
			bool anyPlantAlive = false;
			
			for (int i = 0; i < plants.Length; i++)
			{
				if(!plants[i].isDead)
				{
					anyPlantAlive = true;
				}
			}
			button.SetActive(!anyPlantAlive);
			//if an alive plant exists, then the button must disappear, else it appears
			

		}
	}
	
	public void openConfirmation()
	{
		rest.SetActive(true);
		background.enabled = true;
	}
	
	public void beginRestartProcess()
	{

		// The process flag must be set before loading, because the scene load replaces this
		// object.
		FindObjectOfType<DataPasser>().process = DataPasser.Process.RESTART;
		SceneManager.LoadScene("PotSelection");

		
	}

}
