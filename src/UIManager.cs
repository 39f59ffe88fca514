using UnityEngine;
using UnityEngine.SceneManagement;
using System;

/// <summary>
/// Lives on the DataManager's object; knows whether the seedling panel is open.
/// </summary>
public class UIManager : MonoBehaviour
{
	public enum State
	{
		STILL,
		OPEN_MENU,
		REPLENISHING
	}

	public ReplenishUI replenishUI;

	public bool newGame = false;
	public bool justSavedForNursery = false;
	string sceneAfterSave;

	/// <summary>
	/// Nothing here opens another menu, so it is the seedling panel or STILL.
	/// </summary>
	public State state
	{
		get
		{
			if(replenishUI.gameObject.activeSelf)
			{
				return State.REPLENISHING;
			}
			return State.STILL;
		}
	}

	public bool isReplenishing()
	{
		return state == State.REPLENISHING;
	}

	public bool selectable()
	{
		return state == State.STILL;
	}

	/// <summary>
	/// Closes the seedling panel and gives the camera back the drag that ReplenishUI.activate took.
	/// </summary>
	public void goBack()
	{
		replenishUI.onExit();
		replenishUI.gameObject.SetActive(false);
		Camera.main.GetComponent<CameraViewSetter>().activateDrag();
	}

	/// <summary>
	/// The Pot menu's nursery button: the Nursery loads once this save has finished.
	/// </summary>
	public void goToNursery()
	{
		saveThenLoad("Nursery");
	}

	/// <summary>
	/// The Pot menu's repot and environment buttons start their flow as the restart does, but
	/// leave the pot as the nursery button does: the DataPasser's process, a save, then PotSelection.
	/// </summary>
	public void beginRepotProcess()
	{
		FindObjectOfType<DataPasser>().beginRepotProcess();
		saveThenLoad("PotSelection");
	}

	public void beginEnviromentProcess()
	{
		FindObjectOfType<DataPasser>().beginEnviromentProcess();
		saveThenLoad("PotSelection");
	}

	/// justSavedForNursery marks a save that leaves the pot for sceneAfterSave when it has finished.
	void saveThenLoad(string scene)
	{
		sceneAfterSave = scene;
		justSavedForNursery = true;
		GetComponent<DataManager>().Save();
	}

	/// Called by DataManager after every finished save.
	public void nurseryHelper()
	{
		if(justSavedForNursery)
		{
			SceneManager.LoadScene(sceneAfterSave);
		}
	}

	/// <summary>
	/// The album's photo of the pot, named by the time it was taken.
	/// </summary>
	public void captureTime()
	{
		ScreenCapture.CaptureScreenshot(Application.persistentDataPath + "/" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".png");
	}
}
