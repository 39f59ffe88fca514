using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// On the playback canvas: catches the plants up on the time the game was away.
/// </summary>
public class Playback : MonoBehaviour
{
	public float duration = 3;

	private DateTime lastPlayedTime;

	public void setLastPlayedTime(DateTime time)
	{
		lastPlayedTime = time;
	}

	/// <summary>
	/// The canvas's play button.
	/// </summary>
	public void play()
	{
		// mobileLoad paused the game until now.
		Time.timeScale = 1;

		DataManager dataManager = FindObjectOfType<DataManager>();
		float secondsAway = (float)(DateTime.Now - lastPlayedTime).TotalSeconds;
		foreach(Plant plant in dataManager.plantParent.GetComponentsInChildren<Plant>())
		{
			plant.startPlayback(secondsAway, duration);
		}
		StartCoroutine(finish(dataManager));
	}

	IEnumerator finish(DataManager dataManager)
	{
		yield return new WaitForSeconds(duration);
		dataManager.playbackUI.enabled = false;
		dataManager.menu.gameObject.SetActive(true);
	}
}
