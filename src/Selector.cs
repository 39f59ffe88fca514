using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A tap selects a plant or the pot; anything else reverts the selection.
/// </summary>
public class Selector : MonoBehaviour
{
	public GameObject pot;
	public float potRadius = 3.5f;
	public UIManager uiManager;
	public CameraViewSetter cameraViewSetter;

	/// Names of the selections that are not plants; RenameKeyBoard writes sNames[0].
	public string[] sNames = new string[] { string.Empty };

	public bool selected = false;
	public GameObject currentSelection;

	public bool isDragging = false;
	public bool wasDragging = false;
	public bool wasRotating = false;

	void Update()
	{
		if(Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended)
		{
			Touch touch = Input.GetTouch(0);
			if(!wasDragging && !wasRotating && uiManager.selectable() && !EventSystem.current.IsPointerOverGameObject(touch.fingerId))
			{
				tap(touch.position);
			}
			wasDragging = false;
			wasRotating = false;
		}
	}

	void tap(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit) && hit.collider.GetComponent<Plant>() != null)
		{
			select(hit.collider.gameObject);
			cameraViewSetter.setViewPosition(hit.collider.transform.position);
			return;
		}
		// The pot has no collider (plants are placed by overlap tests), so its rim is measured.
		float enter;
		if(new Plane(Vector3.up, pot.transform.position).Raycast(ray, out enter) && Vector3.Distance(ray.GetPoint(enter), pot.transform.position) <= potRadius)
		{
			select(pot);
			return;
		}
		revertSelection();
	}

	void select(GameObject selection)
	{
		currentSelection = selection;
		selected = true;
	}

	public void beginDrag()
	{
		isDragging = true;
		wasDragging = true;
	}

	public void endDrag()
	{
		isDragging = false;
	}

	public void revertSelection()
	{
		currentSelection = null;
		selected = false;
		cameraViewSetter.resetViewPosition();
	}

	public bool isSelectionPlant()
	{
		return currentSelection != null && currentSelection.GetComponent<Plant>() != null;
	}

	/// <summary>
	/// The Pot menu's water button: spritzes the selected plant; the pot or no selection takes none.
	/// </summary>
	public void spritzSelection()
	{
		if(isSelectionPlant())
		{
			currentSelection.GetComponent<Plant>().spritz();
		}
	}
}
