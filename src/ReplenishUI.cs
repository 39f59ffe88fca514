/*
 * Runs the seedling list for the replant screen. activate caches layout bounds and seed counts on
 * first open, then arrange shows one button for each plant type with seeds left and stacks them
 * from the top. Update drives touch scrolling, the up and down arrows, and snaps the list back
 * inside the top and bottom bounds. Replenisher reads selectedPlant and seedCount and calls
 * arrange after each placement.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ReplenishUI : MonoBehaviour {

	public Button back;
	public Button buttonPrefab;
	public Image cullingMask;
	public Image downArrow;
	public Image upArrow;

	/// <summary>
	/// Shared with the SeedPasser object when one exists, so changes here reach that object's
	/// dictionary.
	/// </summary>
	public Dictionary<PlantType, int> seedCount;

	public Choose selectedPlant;

	/// <summary>
	/// Buttons currently shown, in the order they became available; this order sets their stacking.
	/// </summary>
	private List<RectTransform> availablePlants = new List<RectTransform>();
	public List<RectTransform> plants;

	public Text seedCountTextBox;
	public Text noPlantNotice;
	public Text plantName;

	private float top;
	private float bottom;
	private float buttonArrangementOffset;
	

	public UIManager mainUI;
	public PlantManager plantManager;
	
	
	public float resetSpeed;
	public float scrollSpeed;
	
	public bool firstOpen = true;
	public bool scrollingUp = false;
	public bool scrollingDown = false;
	
	private CameraViewSetter cameraViewSetter;



	public void activate()
	{
		
		if(firstOpen)
		{
			// Cached once, so later opens reuse the same camera component.
			cameraViewSetter = Camera.main.GetComponent<CameraViewSetter>();
			
			SeedPasser s = FindObjectOfType<SeedPasser>();
			if(s != null)
			{
				seedCount = s.seedCount;
			}
			
			for(int i = 0; i < EnumPlantValues.allPlantTypes.Length; i++)
			{
				// The notice stays visible unless at least one type has a non-zero count.
				if(seedCount != null && seedCount.ContainsKey(EnumPlantValues.allPlantTypes[i]) && seedCount[EnumPlantValues.allPlantTypes[i]] != 0)
				{	
					noPlantNotice.gameObject.SetActive(false);
					break;
				}
			}
			
			// The first button's y is the top bound, and its height is the step between stacked
			// buttons.
			top = plants[0].anchoredPosition.y;

			buttonArrangementOffset = plants[0].sizeDelta.y;
			// Bottom bound is the culling mask's height below zero, raised by 45 plus 5 units.
			bottom = (-cullingMask.rectTransform.sizeDelta.y + 45 + 5);


			foreach(RectTransform r in plants)
			{
				r.gameObject.SetActive(false);
			}

			firstOpen = false;
		}
		
		cameraViewSetter.deActiveDrag();
		gameObject.SetActive(true);
		arrange();
	}

	public void onExit()
	{
		GetComponent<Replenisher>().onExit();
	}

	public void arrange(bool closeIfNoSeedlings = false)
	{
		// A selected type whose seeds ran out is deselected and hidden before the list is rebuilt.
		if(selectedPlant != null && seedCount[selectedPlant.variety] == 0)
		{
			selectedPlant.deSelect();
			selectedPlant.gameObject.SetActive(false);
			seedCountTextBox.text = string.Empty;
			selectedPlant = null;
		}

		for(int i = 0; i < EnumPlantValues.allPlantTypes.Length; i++)
		{	
			// Each type is matched to its button by the Choose component's variety.
			RectTransform g = plants.Find(x => x.GetComponent<Choose>().variety == EnumPlantValues.allPlantTypes[i]);
			
			if(seedCount != null && seedCount.ContainsKey(EnumPlantValues.allPlantTypes[i]) && seedCount[EnumPlantValues.allPlantTypes[i]] != 0)
			{
				g.gameObject.SetActive(true);
				
				if(!availablePlants.Contains(g))
				{
					// New buttons are appended, so after repeated calls the order follows when
					// each type gained seeds, not type order.
					availablePlants.Add(g);
				}
			}
			else
			{
				if(availablePlants.Contains(g))
				{
					availablePlants.Remove(g);
				}
			}
			
		}
		
		
		// Each button sits one height plus 25 below the previous: with top 0 and height 100,
		// positions are 0, -125, -250.
		for(int i = 0; i < availablePlants.Count; i++)
		{
			availablePlants[i].anchoredPosition = new Vector3(availablePlants[i].anchoredPosition.x, 
			                                                  top - (buttonArrangementOffset + 25) * i);
		}
		
		if(availablePlants.Count == 0)
		{
			// When called after the last seedling is planted, the screen closes instead of showing
			// the empty notice.
			if(closeIfNoSeedlings)
			{
				goBack ();
			}
			else
			{
				noPlantNotice.gameObject.SetActive(true);
			}
		}

	}

	public void goBack()
	{
		if(selectedPlant != null)
		{
			selectedPlant.deSelect();
			selectedPlant = null;
		}

		// Selection is cleared first so the seed count label and ghost do not outlive the screen.
		mainUI.goBack();
		seedCountTextBox.text = string.Empty;
	}

	public void setSelectedPlant(Choose plant)
	{
		selectedPlant = plant;

		int left = seedCount[selectedPlant.variety];
		
		// Singular for exactly one seedling, plural otherwise, including zero.
		seedCountTextBox.text = "You have " + left + " seedling";
		if(left != 1)
		{
			seedCountTextBox.text += "s";
		}
	}

	public void hoverUpScroll(bool pointerData)
	{

	}

	public void hoverDownScroll(bool pointerData)
	{

	}

	public void buttonScrollUp()
	{
		moveButtonsByAmount(0.05f * -scrollSpeed);
	}

	public void buttonScrollDown()
	{
		moveButtonsByAmount(0.05f * scrollSpeed);
	}

	private void moveButtonsByAmount(float amountToMove)
	{


		// Downward moves are allowed only while the last button is below the bottom bound, upward
		// only while the first is above the top, so scrolling stops at the list ends.
		if(amountToMove > 0 && availablePlants.Count > 0 && availablePlants[availablePlants.Count - 1].anchoredPosition.y < bottom
		   ||
			amountToMove < 0 && availablePlants.Count > 0  && availablePlants[0].anchoredPosition.y > top ) 
		{
			for(int i = 0; i < availablePlants.Count; i++)
			{
				availablePlants[i].anchoredPosition = new Vector3(availablePlants[i].anchoredPosition.x, 
			                                                  availablePlants[i].anchoredPosition.y + amountToMove);
			}
		}
	}

	void Update()
	{

		// Each arrow shows only while buttons lie beyond that end.
		downArrow.enabled = (availablePlants.Count > 0 && availablePlants[availablePlants.Count - 1].anchoredPosition.y < bottom);
		upArrow.enabled = (availablePlants.Count > 0 && availablePlants[0].anchoredPosition.y > top);

		if(availablePlants.Count > 0)
		{
			if(Input.touchCount > 0)
			{
				if(scrollingUp)
				{
					// Arrow scrolling takes priority over dragging while any touch is down.
					buttonScrollUp();
				}
				else if(scrollingDown)
				{
					buttonScrollDown();
				}
				else
				{
					Touch t = Input.GetTouch(0);

					if(RectTransformUtility.RectangleContainsScreenPoint(cullingMask.rectTransform, t.position))
					{
						// Drags move the list by the finger's frame delta, only when the touch is
						// inside the mask.
						moveButtonsByAmount(t.deltaPosition.y);
					}
				}
			}
		

			// If the first button drops below the top, the whole list re-stacks from the top.
			if(availablePlants[0].anchoredPosition.y < top)
			{
				int p = 0;
				foreach(RectTransform r in availablePlants)
				{
					r.anchoredPosition = new Vector3(r.anchoredPosition.x, top - (buttonArrangementOffset + 25) * p);
					p++;
				}
			}
			else if (availablePlants[availablePlants.Count - 1].anchoredPosition.y > bottom)
			{
				// If the last button rises above the bottom while the first is above the top, the
				// list re-stacks upward from the bottom so the last button sits on it.
				if (availablePlants[0].anchoredPosition.y > top)
				{
					int p = availablePlants.Count - 1;
					foreach(RectTransform r in availablePlants)
					{
						r.anchoredPosition = new Vector3(r.anchoredPosition.x, bottom + (buttonArrangementOffset + 25) * p);
						p--;
					}
				}
			}
		}
	}
}
