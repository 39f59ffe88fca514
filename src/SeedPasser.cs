/*
 * Holds per-type seedling counts loaded from PlayerPrefs and keeps one copy alive across scene
 * loads. The first instance to wake persists; the instance property falls back to a scene search
 * when none is registered.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeedPasser : MonoBehaviour {
	
	public Dictionary<PlantType, int> seedCount;

	public void seedCountInit()
	{
		seedCount = new Dictionary<PlantType, int>(PlantTypeComparer.instance);

		for(int i = 0; i < EnumPlantValues.allPlantTypes.Length; i++)
		{
			PlantType p = EnumPlantValues.allPlantTypes[i];
			// Each count is keyed by the type's name and defaults to 0 when unset.
			seedCount[p] = PlayerPrefs.GetInt(p.ToString(), 0);
		}
	}

	private static SeedPasser instance_;

	public static SeedPasser instance
	{
		get{

			if(instance_ == null)
			{
				instance_ = FindObjectOfType<SeedPasser>();
			}
			
			return instance_;
		}
	}

	void Awake()
	{
		if(instance_ == null)
		{
			DontDestroyOnLoad(gameObject);
			instance_ = this;
		}
		else
		{
			// Later copies destroy themselves so the counts stay in the first one.
			Destroy(gameObject);
		}
	}

}
