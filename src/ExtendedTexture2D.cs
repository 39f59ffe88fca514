using UnityEngine;

/// <summary>
/// An album photo's texture and the file it came from.
/// </summary>
public class ExtendedTexture2D
{
	public Texture2D pic;
	public string location;

	public ExtendedTexture2D(int width, int height)
	{
		pic = new Texture2D(width, height);
	}
}
