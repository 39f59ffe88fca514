/*
 * Places seedlings by touch. Each frame it reads the selected type from ReplenishUI, keeps a
 * translucent ghost of that type under the finger, tints it by whether the spot is free, and on
 * touch release creates a real plant there and spends one seedling. Trailing plants snap to a ring
 * and face outward; others go where the touch hits the ground plane.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Replenisher : MonoBehaviour {

	public PlantType plantType;
	
	public UIManager mainUI;
	
	public PlantManager plantManager;
	public Transform plantParent;

	private Plant ghostPlant;
	private Material[] ghostPlantMats;

	private Plane xzPlane;
	private Vector3 mouseHoverPos;

	public Color okColor = Color.white;
	public Color notOkColor = Color.red;
	
	private float plantWidth;
	
	private ReplenishUI ui;

	void Start () {
		
		// The touch is projected onto the horizontal plane at height 1.
		xzPlane = new Plane(Vector3.up, new Vector3(0f, 1f, 0f));

		ui = GetComponent<ReplenishUI>();
	}
	
	
	public void onExit()
	{
		if(ghostPlant != null)
		{
			Destroy(ghostPlant.gameObject);
		}
	}
	
	void Update () {

		if(ui.selectedPlant == null)
		{

			if(ghostPlant != null)
			{
				Destroy(ghostPlant.gameObject);
				ghostPlant = null;
			}

			return;
		}

		// When the type changes the ghost is rebuilt so it always matches the selection.
		plantType = ui.selectedPlant.variety;

		if(ghostPlant != null && ghostPlant.variety != plantType)
		{
			Destroy(ghostPlant.gameObject);
			ghostPlant = null;
		}
		
		if(ghostPlant == null)
		{
			ghostPlant = plantManager.makeGhost(plantType);
			ghostPlant.transform.parent = null;
			
			SphereCollider sc = ghostPlant.GetComponent<SphereCollider>();


			// The collider radius is kept as the base footprint, then disabled so the ghost does
			// not block its own overlap test.
			plantWidth = sc.radius;
			sc.enabled = false;
			
			ghostPlantMats = ghostPlant.GetComponentInChildren<SkinnedMeshRenderer>().materials;

			// Both tints use alpha 66/255 so the ghost is see-through.
			okColor = new Color(okColor.r, okColor.g, okColor.b, 66f/255f);
			notOkColor = new Color(notOkColor.r, notOkColor.g, notOkColor.b, 66f/255f);
		}
		
		// Vector3.down serves as the "no valid point" marker through the rest of the frame.
		mouseHoverPos = Vector3.down;

		if(Input.touchCount == 1)
		{
			// The ray starts 50 pixels left and 50 up from the finger so the ghost is not hidden
			// under it.
			Ray touchRay = Camera.main.ScreenPointToRay(Input.GetTouch(0).position + new Vector2(-50, 50));
			
			float rayDist;
			// Touches over UI elements are ignored.
			if(!EventSystem.current.IsPointerOverGameObject(0) && xzPlane.Raycast(touchRay, out rayDist))
			{
				mouseHoverPos = touchRay.GetPoint(rayDist);
			}
		}
		else
		{
			mouseHoverPos = Vector3.down;
		}
		
		// Hits farther than the square root of 10, about 3.16, from the origin count as no hit.
		if(mouseHoverPos.sqrMagnitude >= 10) mouseHoverPos = Vector3.down;

		float scale = ghostPlant.scaleMin_platformDependant;

		Vector3 trailMouseHoverPos = mouseHoverPos;
		Vector3 tmPos = new Vector3(mouseHoverPos.x, 0, mouseHoverPos.z);
		Vector3 tmPosNorm = tmPos.normalized * 3.0f;

		if(ghostPlant.trailing)
		{
			// Trailing plants are pushed out to radius 3 in the direction of the touch, at the
			// plant parent's height.
			trailMouseHoverPos = new Vector3(tmPosNorm.x, plantParent.position.y, tmPosNorm.z);
		}

		Vector3 sweepTop = (trailMouseHoverPos + Vector3.up * 50);
		Vector3 sweepBottom = (trailMouseHoverPos - Vector3.up * 50);
		float overlapRad = ghostPlant.scaleMin_platformDependant * plantWidth;
		float minMouseDist = mouseHoverPos.magnitude;

		ghostPlant.transform.localScale = new Vector3(ghostPlant.scaleMin_platformDependant, 
				ghostPlant.scaleMin_platformDependant, 
				ghostPlant.scaleMin_platformDependant);

		// A capsule 100 units above and below the spot tests for overlap; non-trailing plants are
		// also refused when their edge reaches 3.5 from the origin.
		if(Physics.CheckCapsule(sweepTop, sweepBottom, overlapRad) 
			|| (!ghostPlant.trailing && minMouseDist + overlapRad >= 3.5f))
		{
			// Zero scale marks the spot as refused for both tinting and placing.
			scale = 0;
		}

		if(scale < ghostPlant.scaleMin_platformDependant)
		{
			if(ghostPlantMats != null && ghostPlantMats.Length > 0)
			foreach(Material m in ghostPlantMats)
			{
				m.color = notOkColor;
			}
		}
		else
		{
			if(ghostPlantMats != null && ghostPlantMats.Length > 0)
			foreach(Material m in ghostPlantMats)
			{
				m.color = okColor;
			}
		}
		
		if(mouseHoverPos == Vector3.down)
		{
			// With no valid point the ghost is moved 500 units down, out of view.
			ghostPlant.transform.position = Vector3.down * 500;
		}
		else
		{
			if(ghostPlant.trailing)
			{	
				ghostPlant.transform.position = new Vector3(tmPosNorm.x, plantParent.position.y, tmPosNorm.z);
				Quaternion newRot = Quaternion.FromToRotation(Vector3.forward, tmPos);
				Vector3 rotationEularAngles = newRot.eulerAngles;
				// Roll is cleared so the plant stays upright while turning to face outward.
				rotationEularAngles.z = 0;
				newRot.eulerAngles = rotationEularAngles;
				ghostPlant.transform.rotation = newRot;
			}
			else
			{
				ghostPlant.transform.position = mouseHoverPos;
			}
		}
		
		if(mouseHoverPos != Vector3.down && scale >= ghostPlant.scaleMin_platformDependant)
		{
			if(Input.touchCount == 1)
			{								
				// Planting happens on the frame the single touch ends over an accepted spot.
				if(Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					if(mainUI.newGame)
					{
						mainUI.newGame = false;
					}
					
					Plant g = plantManager.makeGhost(ui.selectedPlant.variety);
					
					g.transform.position = ghostPlant.transform.position;
					g.transform.localScale = ghostPlant.transform.localScale;

					if(ghostPlant.trailing)
						g.transform.localRotation = ghostPlant.transform.localRotation;
					else
						g.transform.localRotation = Quaternion.AngleAxis(Random.Range(0f, 360f), Vector3.up);

					g.setup(true);



					// A count of int.MaxValue is never decremented, so it acts as unlimited.
					if(ui.seedCount[ui.selectedPlant.variety] != int.MaxValue)
					{
					
						ui.seedCount[ui.selectedPlant.variety]--;
						
						if(ui.seedCount[ui.selectedPlant.variety] == 0)
						{
							// At zero the list is rebuilt and closes when no types remain.
							ui.arrange(true);
						}
						else
						{
							int m = ui.seedCount[ui.selectedPlant.variety];
							
							ui.seedCountTextBox.text = "You have " + m + " seedling";
							if(m != 1)
							{
								ui.seedCountTextBox.text += "s";
							}
						}
					}
				}
			}

		}

	}




}
