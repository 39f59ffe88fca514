/*
 * Shows at most one of the configured effect objects, picked by chance among those whose season
 * and night rules match the device clock, and keeps the pick in PlayerPrefs so it lasts across
 * launches. At Start, once the stored "nextRandomEvent" time has passed, an active effect is
 * cleared or a new one is rolled, and the next change is set 20 minutes ahead. Each instance is
 * then shown only if its index equals the stored one.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RandomEffectManager : MonoBehaviour {
	

	public enum Season{Winter, Spring, Summer, Fall}

	[Serializable]
	public class RandomEffect
	{
		public bool onlyNight;
		public bool seasonal;
		public Season season;
		public GameObject instance;
	}

	[SerializeField]
	public RandomEffect[] effects;
	
	/// <summary>
	/// Night is before 05:00 or after 19:59 by the local hour, so hour 19 counts as day.
	/// </summary>
	bool isNight()
	{
		if(DateTime.Now.Hour < 5) return true;
		if(DateTime.Now.Hour > 19) return true;

		return false;
	}
	bool isSeason(Season season)
	{
		switch(season)
		{
			case Season.Winter:
				// Winter spans December through February, so it wraps the year end; the default
				// branch makes any other value use the Fall months.
				return (DateTime.Now.Month == 12 || DateTime.Now.Month <= 2);
			case Season.Spring:
				return (DateTime.Now.Month >= 3 && DateTime.Now.Month <= 5);
			case Season.Summer:
				return (DateTime.Now.Month >= 6 && DateTime.Now.Month <= 8);
			case Season.Fall:
			default:
				return (DateTime.Now.Month >= 9 && DateTime.Now.Month <= 11);
		}
	}

	bool isEventPossible(RandomEffect e)
	{

		bool possible = true;

		if(e.seasonal)
		{
			if(!isSeason(e.season)) possible = false;
		}

		if(e.onlyNight)
		{
			if(!isNight()) possible = false;
		}

		Debug.Log("is event possible ? " + e.instance.name + " : " + possible);

		return possible;
	}



	private void Start()
	{

		int currentEventIndex = PlayerPrefs.GetInt("currentEvent", -1);

		// On first run the stored time defaults to DateTime.MinValue, so the roll always happens.
		if(DateTime.Now > Convert.ToDateTime(PlayerPrefs.GetString("nextRandomEvent", DateTime.MinValue.ToString())))
		{

			
			// An active effect is always cleared rather than replaced, so windows alternate
			// between showing an effect and a fresh roll.
			if(currentEventIndex == -1)
			{

				List<RandomEffect> possibleEvents = new List<RandomEffect>(effects);

				possibleEvents.RemoveAll(x => !isEventPossible(x));



				// The range is three times the candidate count, so an effect is picked one time in
				// three: with 4 candidates, rolls 0 to 3 pick one and 4 to 11 pick none. With no
				// candidates the roll is 0 and nothing is picked.
				int randomRoll = UnityEngine.Random.Range(0, possibleEvents.Count * 3);

				if(randomRoll < possibleEvents.Count)
				{
					// The stored value is the index in the full effects array, not in the filtered
					// list.
					currentEventIndex  = Array.FindIndex(effects, x => x == possibleEvents[randomRoll]);
				}
			}
			else
			{
				currentEventIndex = -1;
			}

			PlayerPrefs.SetInt("currentEvent", currentEventIndex);
			PlayerPrefs.SetString("nextRandomEvent", DateTime.Now.AddMinutes(20).ToString());
		}

		for (int i = 0; i < effects.Length; i++)
		{
			effects[i].instance.SetActive(i == currentEventIndex);
		}
	}
	
}
