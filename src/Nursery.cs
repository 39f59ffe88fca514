using UnityEngine;

public class Nursery : MonoBehaviour
{
	public SeedlingPopup popup;
	/// The encyclopedia entries the popup takes names and images from.
	public RectTransform[] entries;

	/// Set when the weekly grant changed the seed counts.
	public bool dirty = false;

	void Start()
	{
		WeeklyPlant.grant(this, null, null);
	}

	public void popupFreeSeedling(PlantType plantType)
	{
		popup.setup(new PlantType[] { plantType }, new PlantType[0], entries);
		popup.gameObject.SetActive(true);
	}

	public void markDirty()
	{
		dirty = true;
	}
}
