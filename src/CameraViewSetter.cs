/*
 * Touch-driven orbit camera. One finger either pans the parent pivot across a horizontal plane or
 * spins it about its up axis, and two fingers pinch-zoom. Update turns touches into targets
 * (newTarget for the pivot, zoomTarget for zoom, rotSpeed for spin) and then eases the pivot and
 * the camera toward them every frame. Other code steers the view through setViewPosition,
 * resetView and the zoom methods. Panning pauses while UIManager is replenishing, Selector's drag
 * and rotate flags are driven from here, and nothing runs while timeScale is 0.1 or lower.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraViewSetter : MonoBehaviour
{
	/// <summary>
	/// When false, two-finger pinches are ignored; resetZoom and restrictZoom can still change
	/// zoomTarget.
	/// </summary>
	public bool zoomActive = true;

	/// <summary>
	/// The orthographic size in orthographic mode; otherwise the distance behind the pivot, along
	/// local −Z, that the camera eases toward.
	/// </summary>
	public float zoomTarget = 6.5f;
	public GameObject target;
	/// <summary>
	/// Pivot position captured in Start. Resets return to it, and its y is averaged with
	/// newTarget.y when easing height.
	/// </summary>
	public Vector3 defaultTargetPos;
	public Vector3 newTarget{ get; private set;}
	public UIManager uiManager;
	public float friction = 1;
	public Selector selector;
	public float speedMod = 0.01f;
	public float minSpeed = 0.01f;
	public float SCROLL_SPEED = 3;
	public float MAX_ZOOM = 10;
	public float MIN_ZOOM = 1;

	public float PINCH_SPEED = 0.01f;
	public float TAP_TIME = 0.1f;
    public float PERSP_MAX_ZOOM;
    public float PERSP_MIN_ZOOM;

	public float PERSP_START_ZOOM;
	public float PERSP_ZOOM_SPEED;

    public float ZOOM_RESTRICTION;
    public bool zoomRestricted;
	public GameObject plantParent;

    /// <summary>
    /// Set by resetViewPosition(true) to add a second, faster ease toward newTarget.
    /// </summary>
    private bool quickly;

    Vector3 dragPos;
	Vector3 newDragPos;
	Vector3 mouseHoverPos;
	Quaternion moveTo;
	/// <summary>
	/// rotSpeed is in degrees per second; swipe_StartX and swipe_EndX are the touch x as a fraction
	/// of screen width.
	/// </summary>
	float swipe_StartX, swipe_EndX, swipe_StartTime, rotSpeed;
	private bool dragActive = true;
	private Plane xzPlane;

	public enum SwipeState
	{
		DRAG,
		ROTATE,
		NONE
	}
    /// <summary>
    /// NONE between touches; chosen when a touch begins and kept until it ends.
    /// </summary>
    public SwipeState swipeState { get; private set; }
    
    // Use this for initialization
    void Start ()
	{
        xzPlane = new Plane(Vector3.up, new Vector3(0, 1, 0)); //XZ plane used for detecting drag movement origin
        swipeState = SwipeState.NONE;
		if (!Camera.main.orthographic) {
            zoomTarget = PERSP_START_ZOOM;
        }
		// The default and current pivot targets both start at the target object's position.
		defaultTargetPos = newTarget = target.transform.position;
		transform.LookAt (target.transform.position);

        ZOOM_RESTRICTION = FindObjectOfType<SingToPlant>().singingDistance + 1; //Restriction zoom positioning to singing distance on Nursery

        var p = FindObjectOfType<DataPasser>();
        if (p != null && p.EnviromentNumber == 3) //Special zoom range for Urban enviroment
        {
            PERSP_MAX_ZOOM = 35;
        }
    }

    public void activateDrag()
	{
		dragActive = true;
	}

	public void deActiveDrag()
	{
		dragActive = false;
	}

	public void activateZoom()
	{
		zoomActive = true;
	}

	public void deactivateZoom()
	{
		zoomActive = false;
	}

    /// <summary>
    /// Raises zoomTarget to ZOOM_RESTRICTION if it is below, and sets the flag. freeZoom clears
    /// only the flag and leaves zoomTarget as it is.
    /// </summary>
    public void restrictZoom()
    {
        if (zoomTarget < ZOOM_RESTRICTION)
            zoomTarget = ZOOM_RESTRICTION;
        zoomRestricted = true;
    }

    public void freeZoom()
    {
        zoomRestricted = false;
    }
    
	/// <summary>
	/// Sends the pivot back to defaultTargetPos and zoomTarget back to PERSP_START_ZOOM. In
	/// orthographic mode that same value becomes the orthographic size target.
	/// </summary>
	public void resetView(bool QUICKLY = false)
	{
        resetViewPosition(QUICKLY);
        resetZoom();
	}

    public void resetViewPosition( bool QUICKLY = false)
    {
        quickly = QUICKLY;
        newTarget = defaultTargetPos;
    }

    public void resetZoom()
    {
        zoomTarget = PERSP_START_ZOOM;
    }
    
	public void setViewPosition(Vector3 newP)
	{
		newTarget = newP;
	}

	// Update is called once per frame
	void Update ()
	{
		// While paused, or nearly paused, all input and easing are skipped, so the view freezes
		// where it is.
		if (Time.timeScale > 0.1f) {
			// Reset every frame; later checks compare mouseHoverPos with Vector3.down to tell
			// whether this frame's ray hit the plane.
			mouseHoverPos = Vector3.down;
			// While the on-screen keyboard is visible, touches are handled as if released.
			if (!TouchScreenKeyboard.visible) {
				if (Input.touchCount > 0 && Input.GetTouch (0).phase != TouchPhase.Ended) {
					//DRAG (Pan + Rotate)
					if (Input.touchCount == 1) {
						// Touches over UI are ignored unless a selector drag or rotate is already
						// under way, so a finger that slides onto a panel keeps control.
						if ((!EventSystem.current.IsPointerOverGameObject (0) || selector.isDragging || selector.wasDragging || selector.wasRotating)) {
							var ray = Camera.main.ScreenPointToRay (Input.GetTouch (0).position);
							float enter;
							// The plane is y = 1 facing up. A ray parallel to it, or one meeting
							// it behind the camera, gives no hit.
							if (xzPlane.Raycast (ray, out enter)) {
								mouseHoverPos = ray.GetPoint (enter);
							}
						}
					}

					//PINCH ZOOM
					if (zoomActive && Input.touchCount == 2) {
						Touch touchZero = Input.GetTouch (0);
						Touch touchOne = Input.GetTouch (1);
						Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
						Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
						float prevMagnitude = (touchZeroPrevPos - touchOnePrevPos).magnitude;
						float currentMagnitude = (touchZero.position - touchOne.position).magnitude;
						// Positive when the fingers move together, which raises zoomTarget and so
						// zooms out; for example, a spread shrinking from 200 px to 150 px gives
						// 50.
						float difference = prevMagnitude - currentMagnitude;

						if (Camera.main.orthographic) {
							zoomTarget += difference * PINCH_SPEED * Time.deltaTime;
							if (zoomTarget < MIN_ZOOM) {
								zoomTarget = MIN_ZOOM;
							}
							if (zoomTarget > MAX_ZOOM) {
								zoomTarget = MAX_ZOOM;
							}
						}
						else {
							// Perspective mode scales the same pinch by ten. For example, 50 ×
							// 0.01 × 10 × 0.016 s gives about 0.08 units per frame, which is then
							// clamped to the PERSP range.
							zoomTarget += difference * PINCH_SPEED * 10 * Time.deltaTime;
							if (zoomTarget < PERSP_MIN_ZOOM) {
								zoomTarget = PERSP_MIN_ZOOM;
							}
							if (zoomTarget > PERSP_MAX_ZOOM) {
								zoomTarget = PERSP_MAX_ZOOM;
							}

                        }
					}
					//END PINCH ZOOM

					//SETUP for Rotate or Drag
					if (Input.GetTouch (0).phase == TouchPhase.Began) {
						// A touch that starts on the plane within √10 ≈ 3.16 of the world origin
						// pans. One that starts farther out, or misses the plane, rotates.
						if (mouseHoverPos != Vector3.down) {
                            dragPos = mouseHoverPos;
                            // If dragActive is false here, swipeState keeps its previous value
                            // (NONE after a release), so the touch neither pans nor rotates.
                            if (dragPos.sqrMagnitude <= 10) {
                                if (dragActive)
                                    swipeState = SwipeState.DRAG;
                            }
                            else {
                                swipeState = SwipeState.ROTATE;
                            }
                        }
						else {
							swipeState = SwipeState.ROTATE;
						}
						swipe_StartTime = Time.timeSinceLevelLoad;
						switch (swipeState) {
						case SwipeState.ROTATE:
							swipe_StartX = Input.GetTouch (0).position.x / Screen.width;
							rotSpeed = 0f;
							break;
						case SwipeState.DRAG:
							rotSpeed = 0f;
							break;
						default: break;
						}
					}
					else if (Input.GetTouch (0).phase == TouchPhase.Moved || Input.GetTouch (0).phase == TouchPhase.Stationary) {
						switch (swipeState) {
						case SwipeState.ROTATE:
							swipe_EndX = Input.GetTouch (0).position.x / Screen.width;
							// Each frame averages the previous speed with a new sample. For
							// example, previous 100 and a 0.02-screen move with speedMod 100 over
							// 0.016 s gives a sample of 125, so the new speed is 112.5, then
							// clamped to ±400.
							rotSpeed = (rotSpeed + (swipe_EndX - swipe_StartX) * speedMod / Time.deltaTime) / 2;
							swipe_StartX = swipe_EndX;
							rotSpeed = Mathf.Clamp (rotSpeed, -400f, 400f);
							//Rotate!
							transform.parent.Rotate (transform.parent.InverseTransformDirection (Vector3.up), rotSpeed * Time.deltaTime);

							// Only swipes held longer than TAP_TIME set selector.wasRotating.
							if (Time.timeSinceLevelLoad - swipe_StartTime > TAP_TIME) {
								selector.wasRotating = true;
							}


							break;

						case SwipeState.DRAG:

							if (!uiManager.isReplenishing () && mouseHoverPos != Vector3.down) {
								newDragPos = mouseHoverPos;
								newTarget = transform.parent.position;
								// The pivot moves opposite to the finger by 1.75 times the
								// distance from where the touch began; for example, a finger shift
								// of +2 on x puts the target 3.5 lower on x than the pivot's
								// current position.
								newTarget -= (newDragPos - dragPos) * 1.75f;
							}
							//Move!
							if (Time.timeSinceLevelLoad - swipe_StartTime > TAP_TIME) {
								selector.beginDrag ();

							}
							else {
								// Within TAP_TIME the pivot gets an extra ease here, on top of the
								// common one after the input block. After TAP_TIME,
								// selector.beginDrag is called every frame instead.
								transform.parent.position = new Vector3 (Mathf.Lerp (transform.parent.position.x, newTarget.x, Time.deltaTime * 1.5f),
									Mathf.Lerp (transform.parent.position.y, (defaultTargetPos.y + newTarget.y) / 2, Time.deltaTime * .5f),
									Mathf.Lerp (transform.parent.position.z, newTarget.z, Time.deltaTime * 1.5f));
							}

							break;
						default: break;
						}
					}

				}
				else {
					// On release, a pan ends Selector's drag. If the UI is selectable and nothing
					// is selected, the view eases back to the default position.
					if (swipeState == SwipeState.DRAG) {
						selector.endDrag ();
						if (uiManager.selectable () && !selector.selected) {
							resetViewPosition ();
						}

					}
					if (swipeState == SwipeState.ROTATE) {
						if (Time.timeSinceLevelLoad - swipe_StartTime > TAP_TIME) {
							selector.wasRotating = true;
						}
					}
					
					swipeState = SwipeState.NONE;
					// A released spin decays: each frame rotSpeed is multiplied by 1 − (1 −
					// friction)·dt, so friction 0.5 at 0.016 s keeps 99.2%. With friction 1 it
					// never slows. Once at or below minSpeed, decay stops but the spin is still
					// applied.
					if (Mathf.Abs (rotSpeed) > minSpeed) {
						rotSpeed *= (1 - (1 - friction) * Time.deltaTime);
					}
					transform.parent.Rotate (transform.parent.InverseTransformDirection (Vector3.up), rotSpeed * Time.deltaTime);
				}
			}
			else {
				// Same release handling as above, for frames where the on-screen keyboard is
				// visible.
				if (swipeState == SwipeState.DRAG) {
					selector.endDrag ();
					if (uiManager.selectable () && !selector.selected) {
						resetViewPosition ();
					}
				}
				if (swipeState == SwipeState.ROTATE) {
					if (Time.timeSinceLevelLoad - swipe_StartTime > TAP_TIME) {
						selector.wasRotating = true;
					}
				}
				swipeState = SwipeState.NONE;
				if (Mathf.Abs (rotSpeed) > minSpeed) {
					rotSpeed *= (1 - (1 - friction) * Time.deltaTime);
				}
				transform.parent.Rotate (transform.parent.InverseTransformDirection (Vector3.up), rotSpeed * Time.deltaTime);
			}
            
            // Keeps the pivot target within radius 5 of the origin; for example, (6, 0, 8) becomes
            // (3, 0, 4).
            if (newTarget.sqrMagnitude > 25)
            {
                newTarget = newTarget.normalized * 5;
            }
            // Height eases toward the midpoint of the default and target heights at a third of the
            // horizontal rate.
            transform.parent.position = new Vector3 (Mathf.Lerp (transform.parent.position.x, newTarget.x, Time.deltaTime * 1.5f),
                Mathf.Lerp (transform.parent.position.y, (defaultTargetPos.y + newTarget.y) / 2, Time.deltaTime * .5f),
                Mathf.Lerp (transform.parent.position.z, newTarget.z, Time.deltaTime * 1.5f));

            //Quickly
            if (quickly) {
                transform.parent.position = new Vector3(
                    Mathf.Lerp(transform.parent.position.x, newTarget.x, Time.deltaTime * 3),
                    Mathf.Lerp(transform.parent.position.y, (defaultTargetPos.y + newTarget.y) / 2, Time.deltaTime * 3),
                    Mathf.Lerp(transform.parent.position.z, newTarget.z, Time.deltaTime * 3));
                // Snaps to the target once within √0.005 ≈ 0.07 units, then switches quickly off.
                if((transform.parent.position - newTarget).sqrMagnitude < 0.005f)
                {
                    transform.parent.position = newTarget;
                    quickly = false;
                }
            }
            if (Camera.main.orthographic) {
				Camera.main.orthographicSize = Mathf.Lerp (Camera.main.orthographicSize, zoomTarget, Time.deltaTime * 9);
			}
			else {
				// In perspective mode the camera's local z eases toward −zoomTarget, so a larger
				// target puts the camera farther behind the pivot.
				transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, Mathf.Lerp (transform.localPosition.z, -zoomTarget, Time.deltaTime * 9));
			}

		}

	}
    
    /// <summary>
    /// True until the eased orthographic size or local z matches zoomTarget within
    /// Mathf.Approximately's tiny tolerance. Because the ease only closes part of the gap each
    /// frame, this can stay true for many frames after the motion looks finished.
    /// </summary>
    public bool isZooming()
    {
        if (Camera.main.orthographic)
        {
            if(!Mathf.Approximately(Camera.main.orthographicSize, zoomTarget))
            {
                return true;
            }
        }
        else
        {
            if(!Mathf.Approximately(transform.localPosition.z, -zoomTarget))
            {
                return true;
            }
        }
        return false;
    }
}
