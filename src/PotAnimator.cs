using UnityEngine;

/// <summary>
/// Shows one pot model out of the scene's models; potType indexes them.
/// </summary>
public class PotAnimator : MonoBehaviour
{
	public GameObject[] potModels;
	public int potType;

	public void setPotType(int type)
	{
		potType = type;
		for(int i = 0; i < potModels.Length; i++)
		{
			potModels[i].SetActive(i == potType);
		}
	}

	/// <summary>
	/// Called when the layout is accepted; a new pot takes the player's choice first.
	/// </summary>
	public void setup()
	{
		DataPasser dataPasser = DataPasser.instance;
		if(dataPasser.process == DataPasser.Process.START)
		{
			potType = dataPasser.PotSelection - 1;
		}
		setPotType(potType);
	}
}
