/*
 * Loads an image file from disk into a screen-sized texture wrapper the first time texture2D is
 * read, and keeps it cached in _texture2D. load does nothing while a texture exists. unload
 * destroys the texture object and clears the cache, so the next read goes back to the file.
 */
using UnityEngine;
using System.IO;

public class AlbumPhoto {

    ExtendedTexture2D _texture2D;
    string fileLocation;

    public AlbumPhoto(string fileLocation)
    {
        this.fileLocation = fileLocation;
    }

    public ExtendedTexture2D texture2D
    {
        get
        {
            if(_texture2D == null)
            {
                load();
            }
            return _texture2D;
        }
    }

    public void load()
    {
        if(_texture2D == null)
        {
            _texture2D = new ExtendedTexture2D(Screen.width, Screen.height);
            byte[] data = File.ReadAllBytes(fileLocation);
            _texture2D.pic.LoadImage(data);
            _texture2D.location = fileLocation;
        }

    }

    /// <summary>
    /// Destroys the texture; the next texture2D access reads the file again.
    /// </summary>
    public void unload()
    {
        if(_texture2D != null)
        {
            Object.Destroy(_texture2D.pic);
        }
        _texture2D = null;
    }
}
