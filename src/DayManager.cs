/*
 * Drives the skybox tint and two global shader colours from an hour between 0 and 24, taken each
 * frame from the system clock unless one is set by hand. Update finds the first TimeSetting at or
 * after the current hour and blends from the setting before it by the share of that interval
 * already passed. The code assumes timeSettings is non-empty and sorted by hour, and with
 * ExecuteInEditMode it also runs in the editor.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class DayManager : MonoBehaviour {

	public Material skybox;
    [Range(0,24)]
    public float timeOfDay;
    public bool useSystemClock = true;

    public TimeSetting[] timeSettings;

    int next;
    int prev;

    public void setTimeOfDay(DateTime newTimeOfDay) {
        setTimeOfDay((float)(newTimeOfDay.TimeOfDay.TotalHours));
    }

	/// <summary>
	/// Any manual time switches the system clock off, and it stays off until useSystemClock is set
	/// again.
	/// </summary>
	public void setTimeOfDay(float newTimeOfDay) {
		if (useSystemClock)
		    useSystemClock = false;
		timeOfDay = newTimeOfDay;
	}

	// Update is called once per frame
	void Update () {
        if (useSystemClock) {
            timeOfDay = (float)(DateTime.Now.TimeOfDay.TotalHours);
        } 

	    for (next = 0; next < timeSettings.Length; next++) {
			if (timeOfDay <= timeSettings[next].timeOfDay)
				break;
		}

		if (next > timeSettings.Length - 1)
			next = 0;
		prev = next - 1;

		float pm = 0;
		float nm = 0;

		// Wrap across midnight, with settings at 6 and 18. At hour 2, prev is 18, nm and pm are
		// 24, and t = (26-18)/(30-18) = 8/12. At hour 23, next wrapped to 0, nm stays 0, and t =
		// (23-18)/(30-18) = 5/12.
		if (prev < 0) {
			prev = timeSettings.Length - 1;
			if (timeOfDay < 12)
			    nm = 24;
			pm = 24;
		}

		Shader.SetGlobalColor("_GlobalBotBlend", Color.Lerp(timeSettings[prev].reflectedLight, timeSettings[next].reflectedLight, (timeOfDay + nm - timeSettings[prev].timeOfDay) / (timeSettings[next].timeOfDay + pm - timeSettings[prev].timeOfDay)));
		Shader.SetGlobalColor("_GlobalTopBlend", Color.Lerp(timeSettings[prev].sun, timeSettings[next].sun, (timeOfDay + nm - timeSettings[prev].timeOfDay) / (timeSettings[next].timeOfDay + pm - timeSettings[prev].timeOfDay)));
		skybox.SetColor ("_Tint", Color.Lerp (timeSettings[prev].background, timeSettings[next].background, (timeOfDay + nm - timeSettings[prev].timeOfDay) / (timeSettings[next].timeOfDay + pm - timeSettings[prev].timeOfDay)));
	}
}

[System.Serializable]
public class TimeSetting {
	[Range(0,24)]
	public float timeOfDay;
	[Range (0,1.25f)]
	public float atmosphereThickness;
	public Color background;
	public Color sun;
	public Color ambientLight;
	public Color reflectedLight;
	public Color[] backgroundColors;
    [Range(0, 2)]
	public float sunStrength;
    [Range(0, 2)]
	public float reflectedLightStrength;
}
