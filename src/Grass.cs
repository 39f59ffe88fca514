using UnityEngine;

public class Grass : MonoBehaviour
{
	/// <summary>
	/// A new tuft gets a random turn about up; a loaded one keeps the pose it was given.
	/// </summary>
	public void setup(bool firstStart)
	{
		if(firstStart)
		{
			transform.localRotation = Quaternion.AngleAxis(Random.Range(0f, 360f), Vector3.up);
		}
	}
}
