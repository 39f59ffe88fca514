/*
 * Runs a plant's flower animation, which grows through the Flower state and then sits in Die.
 * Plant calls SetUp during setup, FlowerPlayback during a catch-up and flowerUpdate each frame. In
 * Die the flower either stays posed at the plant's death fraction, first recording when it
 * matured, or, when timeToWilt is set, plays Die through.
 */
using UnityEngine;

using System; //Used for DateTime

public class PlantFlower : MonoBehaviour {
	public Animator flower;
	public float growthPct = 0.0f;
	public PlantType variety;
	
	private AnimatorStateInfo flowerStateInfo_private;
	public AnimatorStateInfo flowerStateInfo
	{
		get
		{
			// A default struct means no state has been read yet, so the animator is queried then.
			if (this.flowerStateInfo_private.Equals(default(AnimatorStateInfo)))
			{
				this.flowerStateInfo_private = this.flower.GetCurrentAnimatorStateInfo (0);
			}
			return this.flowerStateInfo_private;
		}
		set
		{
			this.flowerStateInfo_private = value;
		}
	}

	public bool matureFlower = false;
	public DateTime timeFlowerReachedMaturity = DateTime.MinValue;
	//When should a flower start dying?
	public bool timeToWilt {get; private set;}

	public void FlowerPlayback(float fSpeed) { 
		if(matureFlower) {
			flower.Play("Die", 0, 0);
		} else {
			flower.speed = fSpeed;
		}
	}

	public void SetUp(float fSpeed, bool firstTimeSetup = false) { 
		if(fSpeed > 0) {
				if(matureFlower) {
					flower.Play("Die", 0, 0);
				} else {
					flower.Play("Flower", 0, growthPct);
					flower.speed = fSpeed;
				}
				// timeToWilt is true only within 6 days after maturity; a never-matured flower
				// (MinValue) gets false.
				if(timeFlowerReachedMaturity.AddDays(6) < DateTime.Now) {
					timeToWilt = false;
				} else {
					timeToWilt = true;
					Debug.Log("Wilt is true, DateTime: " + timeFlowerReachedMaturity + "Variety " + variety);	
				}
		} else {
			flower.Play("Flower", 0, 0);
			flower.speed = 0;
		}
	}

	void getAchievement() {
	}

	public void flowerUpdate(float fSpeed, float deathPct) {
		flowerStateInfo = flower.GetCurrentAnimatorStateInfo (0);
		if(flowerStateInfo.IsName("Die")) {
			//Setting timeoftransition to check against later here.
			if(matureFlower == false && timeToWilt == false) {
				// Runs once, because the else branch below sets matureFlower in the same call.
				timeFlowerReachedMaturity = DateTime.Now;
			}
			if(timeToWilt == true) {
				//flower should go normal speed, such that it will die out.
				flower.speed = 1;
				// Past 95%, Die is replayed from its current time.
				if(flowerStateInfo.normalizedTime > 0.95) {
					flower.Play("Die", 0, flowerStateInfo.normalizedTime);
				}
			} else {
				matureFlower = true;
				flower.Play("Die", 0 , deathPct);
				flower.speed = 0;
			}
		} else {
			flower.speed = fSpeed;
		}
	}
}
