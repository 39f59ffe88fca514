/*
 * Drives one plant from spawn to death. It picks a random model and colour, drops to the ground
 * and registers with the GrassManager, then each frame drains its water, steers the Grow and Die
 * animations and tints its materials by how dry it is. setup must run first: its first-start
 * branch leaves the plant FLOATING, so Update or fallUntilPlanted carries it through FALLING to
 * PLANTED, while its restore branch goes straight to PLANTED. Water, playbackSpeedMod and
 * animSpeedRandomizer together scale growth, thirst and the PlantFlower's speed. Ghost and UnGhost
 * swap the materials on every renderer, keeping the originals in _unghostedMats, and Update does
 * nothing while ghosted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Plant : MonoBehaviour
{
    private GrassManager grassManager;

	/// <summary>
	/// Upper bound on the plant's distance from its parent in findAGoodPlaceToGrow, reduced there
	/// by the scaled collider radius so the collider stays inside it.
	/// </summary>
	private const float MAX_RADIAL_POS = 3.25f;
	
	/// <summary>
	/// Water added per spritz; findAGoodPlaceToGrow also uses it as the capsule's reach above and
	/// below the plant.
	/// </summary>
	private const float SPRITZ_VAL = 25;
    /// <summary>
    /// Water thresholds: above OVERWATERED the Die pose follows ((water − 70) / 30) squared, from
    /// WATERLOGGED up a PlantFlower keeps getting updates, below THIRSTY lastParched is refreshed,
    /// and water is clamped at PARCHED.
    /// </summary>
    public const float WATERLOGGED = 85;
    public const float OVERWATERED = 70;
    public const float SATED = 35;
    public const float THIRSTY = 15;
    public const float PARCHED = 0;

	/// <summary>
	/// Fraction of the remaining gap that the death colour and the Die pose close on each PLANTED
	/// Update, so changes ease in over many frames.
	/// </summary>
	private const float D_LERP_RATE = 0.01f;
	
	public bool firstStart = true;
	
	/// <summary>
	/// Per-plant growth pace, random between 0.4 and 1.3 from Awake, and raised to 1.5 while the
	/// plant is sung to.
	/// </summary>
	private float _animSpeedRandomizer = 1;
	private float animSpeedRandomizer {
		get { return _animSpeedRandomizer; }
		set { _animSpeedRandomizer = value; }
	}
	/// <summary>
	/// Time multiplier for growth and thirst; startPlayback raises it for a catch-up and
	/// FixedUpdate resets it to 1.
	/// </summary>
	private float _playbackSpeedMod = 1;
	private float playbackSpeedMod {
		get { return _playbackSpeedMod; }
		set { _playbackSpeedMod = value; }
	}
	
	/// <summary>
	/// Base animator speed, multiplied by animSpeedRandomizer and thirst_GrowthMod, and in most
	/// places by playbackSpeedMod, wherever a growth speed is set.
	/// </summary>
	public const float ANIMATOR_SPEED = 0.0000135f;
	/// <summary>
	/// Value chosen in Awake, which singingHasStopped restores.
	/// </summary>
	private float unSungAnimSpeedRandomizer;
	
	public Sprite uiSprite ;
	
	public float water = 10;	
	public const float TIME_TO_DIE = 0.01f ;
	
	public float scaleMin = 0.8f;
	public float scaleMax = 1.2f;
	/// <summary>
	/// Lower scale bound for findAGoodPlaceToGrow, a tenth of the way from scaleMin to scaleMax:
	/// with the defaults, 0.8 + 0.4 / 10 = 0.84.
	/// </summary>
	public float scaleMin_platformDependant {
		get {
			return scaleMin + (scaleMax - scaleMin) / 10f;
		}
	}

	private Vector3 speed;
	private Vector3 accel;
	
	private enum State {
		FLOATING,
		FALLING,
		PLANTED
	}
	private State state;
	
	[HideInInspector]
	public bool trailing;
	
	[HideInInspector]
	public Animator animator;
	
	[HideInInspector]
	public PlantFlower plantFlower;
	
	[Header("Dist from puddlepoint")]
	public float averageRadius;
	
	public float THIRST_RATE;	
	public string scientificName;
	public PlantType variety;
	
	public bool hasMatured = false;
	public bool isDead = false;	
	
	public string personalName = string.Empty;
	
	public System.DateTime lastParched = System.DateTime.Now;
	
	/// <summary>
	/// Infinity means no catch-up is running; Infinity + duration stays Infinity, so the check in
	/// FixedUpdate stays false.
	/// </summary>
	private float playbackStartedTime = Mathf.Infinity;
	private float playbackDuration = 3;
	
	public Color DEAD_COLOR = new Color(100 / 255.0f, 80 /255.0f, 60 / 255.0f);
	public Color DEAD_EMISSIVE = new Color(1, 1, 1, 0.25f);
	
	/// <summary>
	/// Eased copies of pctDead: the first feeds the _PctDead material value, and the second is the
	/// normalized Die time the plant is posed at.
	/// </summary>
	private float death_colorLerpPct;
	private float death_animLerp;	
	private float pctDead;
	
	/// <summary>
	/// Lazily filled renderer list; it goes stale when the children change, so setColor, setup and
	/// checkRendererCache reassign it.
	/// </summary>
	SkinnedMeshRenderer[] _rendCache;
	SkinnedMeshRenderer[] skinnedMeshRenderers {
		get {
			if(_rendCache == null) {
				_rendCache = GetComponentsInChildren<SkinnedMeshRenderer>();
			}
			return _rendCache;
		}
		set {
			_rendCache = value;
		}
	}

	[Header("Model options")]
	public ColorOption[] _colorOptions;
	public ModelOption[] _modelOptions;
	public int colorOpt = 0;
	public int modelOpt = 0;
	
	/// <summary>
	/// Original materials per renderer, saved by Ghost, UnGhost and setColor and restored by
	/// UnGhost.
	/// </summary>
	public Dictionary<SkinnedMeshRenderer, Material[]> _unghostedMats = new Dictionary<SkinnedMeshRenderer, Material[]>();
	/// <summary>
	/// Last array built by Ghost; every slot holds the ghost material, which setColor reads back
	/// from index 0.
	/// </summary>
	public Material[] _ghostedMats;
	private bool ghosted = false;

	public bool isGhosted() {
		return ghosted;
	}

	/// <summary>
	/// The ghosted guard keeps a second call from saving ghost materials as the originals.
	/// </summary>
	public void Ghost(Material ghostMat) {
		if(!ghosted) {
			checkRendererCache();
			for(int i = 0; i < skinnedMeshRenderers.Length; i++) {
				SkinnedMeshRenderer skinnedMeshRenderer = skinnedMeshRenderers[i];
				if(skinnedMeshRenderer.gameObject != null) {
					_unghostedMats[skinnedMeshRenderer] = skinnedMeshRenderer.materials;

					_ghostedMats = new Material[skinnedMeshRenderer.materials.Length];
					for(int j = 0; j < _ghostedMats.Length; j++) {
						_ghostedMats[j] = ghostMat;
					}

					skinnedMeshRenderer.materials = _ghostedMats;
				}
			}
			ghosted = true;
		}
	}
	public void UnGhost() {

		checkRendererCache();
		for(int i = 0; i < skinnedMeshRenderers.Length; i++) {
			SkinnedMeshRenderer skinnedMeshRenderer = skinnedMeshRenderers[i];
			if(skinnedMeshRenderer.gameObject != null) {
				// When the plant isn't ghosted, nothing is restored; the current materials are
				// recorded as the originals instead.
				if(ghosted) {
					skinnedMeshRenderer.materials = _unghostedMats[skinnedMeshRenderer];
				} else {
					_unghostedMats[skinnedMeshRenderer] = skinnedMeshRenderer.materials;
				}
			}
		}
		ghosted = false;
	}

	//should not have to use this except for emergencies
	private void checkRendererCache() {
		// A destroyed renderer compares equal to null in Unity, as after setModel destroys the old
		// model, so a single such entry rebuilds the whole list.
		for(int i = 0; i < skinnedMeshRenderers.Length; i++) {
			if(skinnedMeshRenderers[i] == null) {
				skinnedMeshRenderers = GetComponentsInChildren<SkinnedMeshRenderer>();
				return;
			}
		}
	}
	
	/// called from singing modfier
	public void isBeingSungTo() {
		animSpeedRandomizer = 1.5f; /// how fast are we going now.
		// Called every frame of singing, this compounds: at a deltaTime of 0.0167, each call
		// scales the plant by about 1.0000017.
		this.transform.localScale *= ( 1f + 0.0001f * Time.deltaTime);
	}
	
	/// Called from PlusComponent.singingModifier.... set in stopSinging
	public void singingHasStopped() {
		// The restored pace reaches the animator only when Update or startPlayback next recomputes
		// animator.speed.
		animSpeedRandomizer = unSungAnimSpeedRandomizer;
	}
	
	/// called from datamanager whenever a playback catchup is run.
	public void startPlayback(float timeDiffInSeconds, float duration) {
		// Compresses timeDiffInSeconds into duration real seconds: 3600 s replayed over 3 s gives
		// a factor of 1200.
		playbackSpeedMod = timeDiffInSeconds / duration;
		playbackStartedTime = Time.time;
		playbackDuration = duration;
		
		// A matured plant holds its pose, so only an active flower receives the sped-up rate.
		if(!hasMatured) {
			animator.speed = ANIMATOR_SPEED * animSpeedRandomizer * playbackSpeedMod * thirst_GrowthMod();
		} else {
			animator.speed = 0;
			if(plantFlower != null && plantFlower.gameObject.activeSelf) {
				plantFlower.FlowerPlayback(ANIMATOR_SPEED * animSpeedRandomizer * playbackSpeedMod * thirst_GrowthMod());
			}
		}
		
		
	}
	
	private void FixedUpdate() {
		// Ends the catch-up once its duration has passed, restoring normal speed.
		if(Time.time >= playbackStartedTime + playbackDuration) {
			playbackSpeedMod = 1;
			playbackStartedTime = Mathf.Infinity;
		} else if(playbackStartedTime < Mathf.Infinity) {
			
		}
	}
	
	
	/// <summary>
	/// Growth and thirst factor from water, (1 − cos((water − 1) / 20)) / 1.8: it is 0 at water 1,
	/// about 0.055 at 10 and about 0.63 at 35, and it peaks near 1.11 around water 64; a dead plant
	/// gets 0.
	/// </summary>
	private float thirst_GrowthMod() {
		float toReturn = (-Mathf.Cos((water - 1) / 20) + 1) / 1.8f;
		if(toReturn < 0) return 0;
		if(isDead) return 0;
		return toReturn;
	}
	
	private void Awake() {
		// Randomizes the growth pace per plant before setup; the copy lets the effect of singing
		// be undone.
		animSpeedRandomizer = Random.Range(0.4f, 1.3f);
		unSungAnimSpeedRandomizer = animSpeedRandomizer;
	}

	public void matured() {
		hasMatured = true;
	}

	void Start() {
		// Scales the inspector thirst rate by a random factor between 0.8 and 1.2 for this
		// instance.
		THIRST_RATE *= Random.Range(0.8f, 1.2f);
		grassManager = FindObjectOfType<GrassManager>();
	}

	public void setModel(bool andColor = true) {
		// Index 0 keeps the model already in the hierarchy; only a higher index swaps in a new
		// mesh.
		if(_modelOptions != null && _modelOptions.Length > 1 && modelOpt > 0) {
			Debug.Log("set model");

			Transform parentTransform = animator.transform;

			// The new model copies the old one's local placement and gets the option's animator
			// controller.
			Transform newModel = Instantiate(_modelOptions[modelOpt].meshData);
			newModel.parent = parentTransform.parent;
			newModel.localPosition = parentTransform.localPosition;
			newModel.localScale = parentTransform.localScale;
			newModel.localRotation = parentTransform.localRotation;
			newModel.GetComponent<Animator>().runtimeAnimatorController = _modelOptions[modelOpt].animator;

			if (plantFlower != null) {
				// The flower is moved under the new model so that it survives the Destroy below.
				plantFlower.transform.parent = newModel;
			}

			//remove old animator
			Destroy(parentTransform.gameObject);

			//rebind animator var
			animator = newModel.GetComponent<Animator>();
		}

		if(andColor) {
			// Unity destroys the old model only after the current frame, so colouring waits a
			// frame until GetComponentsInChildren finds just the new renderers.
			StartCoroutine(setColorNextFrame());
		}
		
		for(int i = 0; i < skinnedMeshRenderers.Length; i++) {
			SkinnedMeshRenderer skinnedMeshRenderer = skinnedMeshRenderers[i];
			skinnedMeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
			skinnedMeshRenderer.receiveShadows = false;
			skinnedMeshRenderer.updateWhenOffscreen = true;
		}
	}

	IEnumerator setColorNextFrame() {
		yield return null;
		setColor();
	}

	/// <summary>
	/// Applies the chosen colour while keeping the ghost state: it notes the ghost material,
	/// unghosts, gives every renderer the option's materials, saves them as the originals, then
	/// ghosts again.
	/// </summary>
	void setColor() {
		bool wasGhosted = ghosted;
		Material tempMat = null;
		//store ghosted material to reapply over the new materials
		if (wasGhosted) {
			tempMat = _ghostedMats[0];
		}

		//gotta reset materials
		UnGhost();

		// Rebuilt here because setModel or a flower toggle may have changed the children.
		skinnedMeshRenderers = GetComponentsInChildren<SkinnedMeshRenderer>();
        for(int i = 0; i < skinnedMeshRenderers.Length; i++) {
        	SkinnedMeshRenderer skinnedMeshRenderer = skinnedMeshRenderers[i];
        	if(skinnedMeshRenderer.gameObject != null) {
	        	skinnedMeshRenderer.materials = _colorOptions[colorOpt]._materials;
	        	_unghostedMats[skinnedMeshRenderer] = skinnedMeshRenderer.materials;
	        }
        }

        if (wasGhosted && tempMat != null) {
        	Ghost(tempMat);
        }	
	}
	
	/// <summary>
	/// fs true spawns a new plant; false restores a saved one, which goes straight to PLANTED and
	/// registers with the GrassManager.
	/// </summary>
	public void setup (bool fs) {
		this.firstStart = fs;
		if(firstStart) {
			// Random.Range with ints excludes its maximum, so any valid option index can be
			// picked.
			modelOpt = Random.Range(0, _modelOptions.Length);
			setModel();
			
			colorOpt = Random.Range(0, _colorOptions.Length);
			setColor();

			if (ghosted) {
				UnGhost();
			}

			state = State.FLOATING;
			// The plant starts 15 units up (the THIRSTY value) and falls with an initial speed of
			// −5 and an acceleration of −10.
			transform.localPosition += new Vector3(0, THIRSTY, 0);
			animator.Play("Grow", 0, 0);
			animator.speed = 0;
			accel = new Vector3(0, -10, 0);
			speed = new Vector3(0, -5, 0);
		} else {
			setColor();
			animator.speed = ANIMATOR_SPEED * animSpeedRandomizer * thirst_GrowthMod();
			state = State.PLANTED; // Also sets state != FALLING, required for some things.
			//Let's also check the plant's state to insert the right thirst states and whatnot
			pctDead = 0;
			death_colorLerpPct = pctDead;
			death_animLerp = pctDead * pctDead;
            if(water > OVERWATERED) {
                // An overwatered plant resumes part way through Die, as Update sets it: water 100
                // gives 1, water 85 gives 0.25.
                death_animLerp = Mathf.Pow((water - OVERWATERED) / 30f, 2);
            }
            if(hasMatured) {
				animator.Play("Die", 0, death_animLerp);
			}
			
			//should be spawning through grassmanager 
			if(grassManager == null) {
				grassManager = FindObjectOfType<GrassManager>();
			}
			if(grassManager != null) {
				grassManager.addPlant(this);
			}
		}
		
		if(plantFlower != null) {
			//addChance to display flower randomly after two weeks.
			if(hasMatured && (plantFlower.growthPct > 0 || plantFlower.matureFlower || (lastParched < System.DateTime.Now.AddDays(-14) && plantFlower.timeFlowerReachedMaturity.AddDays(14) < System.DateTime.Now && Random.Range(0, 10) >= 9))) {
				plantFlower.gameObject.SetActive(true);
				plantFlower.SetUp(ANIMATOR_SPEED * animSpeedRandomizer * thirst_GrowthMod());
				// GetComponentsInChildren skips inactive objects by default, so the cache is
				// rebuilt after the flower is toggled.
				skinnedMeshRenderers = GetComponentsInChildren<SkinnedMeshRenderer>();
			} else {
				plantFlower.SetUp(0);
				plantFlower.gameObject.SetActive(false);
				skinnedMeshRenderers = GetComponentsInChildren<SkinnedMeshRenderer>();
			}
		}
	}
	
	/// <summary>
	/// Unregisters so the GrassManager drops this plant when it is destroyed.
	/// </summary>
	public void OnDestroy() {
		if(grassManager != null) {
			grassManager.removePlant(this);
		}
	}
	
	public void spritz() {
		if (!this.isDead) {
			water += SPRITZ_VAL;
			// Example: 80 + 25 = 105 becomes 95, while 95 + 25 = 120 becomes 100, which the water
			// ≥ 98 check in Update marks dead.
			if(water > 115)  {
				water = 100;
			} else if (water > 95) {
				water = 95;
			}
		}

		// Saves even when the plant is dead and its water is unchanged.
		FindObjectOfType<DataManager>().Save();
	}
	
	//This just moves the plants around. 
	public bool findAGoodPlaceToGrow() {
		SphereCollider plantSphereCollider = GetComponent<SphereCollider>();
		// Disabled so that the overlap checks below don't hit the plant's own collider; on failure
		// it stays disabled while the object is destroyed.
		plantSphereCollider.enabled = false;
		//set scale
		float newScale = Random.Range(scaleMin_platformDependant,scaleMax);
		transform.localScale = new Vector3(newScale, newScale, newScale);
		//set rot!
		transform.localRotation = Quaternion.AngleAxis(Random.Range(0f, 360f), Vector3.up);


		// Ray normalizes its direction, so this picks a random horizontal heading from the local
		// origin.
		Ray rayBox = new Ray(new Vector3(0, 0, 0),new Vector3(Random.Range(-1f, 1f), 0, Random.Range(-1f, 1f)));
		// The distance is averageRadius plus or minus up to a third of itself, capped so the
		// scaled collider stays within MAX_RADIAL_POS: averageRadius 2, radius 0.5 and scale 1
		// give 1.33 to 2.67, capped at 2.75.
		transform.localPosition = rayBox.GetPoint(Mathf.Min(Mathf.Abs(averageRadius + Random.Range(-averageRadius / 3, averageRadius / 3)), MAX_RADIAL_POS - plantSphereCollider.radius * transform.localScale.x));

					
		float overlapCheckTest = 0;
		float increment = 5;
		float incMax = 135;

		// Turns the plant around its parent in 5° steps, at most 27 steps (135°), while a capsule
		// reaching 25 units up and down overlaps anything.
		while (overlapCheckTest < incMax && Physics.CheckCapsule(transform.position + Vector3.up * SPRITZ_VAL, transform.position + Vector3.down * SPRITZ_VAL, plantSphereCollider.radius)) {
			transform.RotateAround(transform.parent.position, Vector3.up,increment);
			overlapCheckTest += increment;
		}
		
		if (overlapCheckTest >= incMax) {
			// No free spot within 135°: the plant removes itself and the caller gets false.
			Destroy(gameObject);
			return false;
		}
		
		plantSphereCollider.enabled = true;
		//no more overlaps!
		return true;
	}
	
	public bool isPlanted() {
		return state == State.PLANTED;
	}
	
	/// <summary>
	/// Simulates the whole fall in one call by running Update until the plant is PLANTED; every
	/// step uses the same Time.deltaTime.
	/// </summary>
	public void fallUntilPlanted() {
		if(state == State.FLOATING) {
			state = State.FALLING;
		}
		while(state == State.FALLING) {
			Update();
		}
		
		if(transform.localPosition.y < 0) {
			transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
		}
		
	}

	void Update () {
		// A ghosted plant neither falls, grows, loses water nor ages.
		if(ghosted) {
			return;
		}
		switch(state) {
			case State.FLOATING:
				// Switches to FALLING and recurses, so the first fall step runs in this same
				// frame.
				state = State.FALLING;
				Update();
			break;
			case State.FALLING:
				// Explicit Euler step: the position moves by the old speed, then the speed picks
				// up the acceleration.
				transform.localPosition += speed * Time.deltaTime;
				speed += accel * Time.deltaTime;
				// Landing snaps the plant to the ground, starts growth, saves, and registers with
				// the GrassManager as setup does for restored plants.
				if(transform.localPosition.y < 0) {
					transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
					animator.speed = ANIMATOR_SPEED * animSpeedRandomizer * thirst_GrowthMod();
					state = State.PLANTED;
					if(transform.localPosition.y < 0) {
						transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
					}
					FindObjectOfType<DataManager>().Save();
					if(grassManager == null) {
						grassManager = FindObjectOfType<GrassManager>();
					}
					if(grassManager != null) {
						grassManager.addPlant(this);
					}
				}
			break;
			case State.PLANTED:
				checkRendererCache();
				AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
				
				float playbackState = stateInfo.normalizedTime;
				
				
				if(stateInfo.IsName("Grow")) {
					animator.speed = ANIMATOR_SPEED * animSpeedRandomizer * playbackSpeedMod * thirst_GrowthMod();
					// Grow has finished: the plant is posed at Die frame 0 with speed 0 and marked
					// matured, and from then on Die is scrubbed by hand.
					if(playbackState > 0.9999f) {
						death_animLerp = 0;
						animator.Play("Die", 0, 0);
						matured();
						animator.speed = 0;
					}
				}
				
				
				if(water > 0) {
					// THIRST_RATE is the water lost per hour at normal playback and a growth
					// factor of 1; for example, a rate of 10 at water 35 loses about 6.3 per hour.
					water -= THIRST_RATE * (Time.deltaTime/3600f) * playbackSpeedMod * thirst_GrowthMod();
				}

				if(water < THIRSTY) {
					// Refreshed every frame while water is under 15, so it marks the last time the
					// plant was dry.
					lastParched = System.DateTime.Now;
				}
				
				if(water < PARCHED) {
					water = PARCHED;
				}
				
				pctDead = 0;
				// pctDead rises linearly below 40 water (20 gives 0.5, 0 gives 1), and death
				// forces it to 1.
				if(water < 40) {
					pctDead = (40 - water) / 40;
				}
				if(this.isDead) pctDead = 1;
				
                
				// Eases toward the smoothed curve (3p − p³) / 2: p 0.5 targets 0.6875 and p 1
				// targets 1.
				death_colorLerpPct = Mathf.Lerp(death_colorLerpPct, (3 * pctDead - Mathf.Pow(pctDead, 3)) / 2, D_LERP_RATE);
				
				for(int i = 0; i < skinnedMeshRenderers.Length; i++) {
					for(int z = 0; z < skinnedMeshRenderers[i].materials.Length; z++) {
						skinnedMeshRenderers[i].materials[z].SetFloat("_PctDead", death_colorLerpPct);
					}
				}
				
                if(stateInfo.IsName("Die")) {
                    // An overwatered plant is posed by its excess water, any other by dryness
                    // squared: pctDead 0.5 targets 0.25.
                    if(water > OVERWATERED) {
                        death_animLerp = Mathf.Lerp(death_animLerp, Mathf.Pow((water - OVERWATERED) / 30, 2), D_LERP_RATE);
                    } else {
                        death_animLerp = Mathf.Lerp(death_animLerp, Mathf.Pow(pctDead, 2), D_LERP_RATE);
                    }

                    // A live, active flower, or any flower at 85 or more water, takes over through
                    // flowerUpdate; otherwise the plant's own Die pose is set directly.
                    if(plantFlower != null && ((plantFlower.gameObject.activeSelf && !(water <= 0)) || water >= WATERLOGGED)) {
                        plantFlower.flowerUpdate(ANIMATOR_SPEED * animSpeedRandomizer * playbackSpeedMod * thirst_GrowthMod(), death_animLerp);
                    } else {
                        animator.Play("Die", 0, death_animLerp);
                    }
                    // Speed 0 keeps the animator on the pose that Play chose.
                    animator.speed = 0;
                }
				
				// Death comes at empty or near-full water; isDead is never cleared here, and it
				// zeroes growth and forces the full dead colour.
				if(water <= PARCHED || water >= 98) {
					isDead = true;
				}
			break;
		}
	}
}

/// <summary>
/// Material set that a colour option applies to every renderer.
/// </summary>
[System.Serializable]
public class ColorOption {
	public Material[] _materials;
}

/// <summary>
/// Alternate model: a prefab transform plus the controller its Animator gets.
/// </summary>
[System.Serializable]
public class ModelOption {
	public RuntimeAnimatorController animator;
	public Transform meshData;
}
