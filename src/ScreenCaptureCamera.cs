/*
 * Saves a PNG of the middle three quarters of the camera's rendered frame to a per-pet file under
 * the app's persistent data folder, turning magenta-like pixels transparent. TakeScreen only
 * records the name and index and sets a flag; the capture happens in the next OnPostRender on this
 * camera. Singleton holds one instance at a time. A coroutine variant captures the whole screen
 * after the frame ends and uses a narrower colour match.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ScreenCaptureCamera : MonoBehaviour {

    public static ScreenCaptureCamera Singleton;
    private int petIndex;
    private string petName;
    private bool takeImage;

    /// <summary>
    /// A second enabled instance destroys only this component, leaving Singleton on the first.
    /// </summary>
    void OnEnable()
    {
        if (Singleton == null)
            Singleton = this;
        else
            Destroy(this);        
    }

    void OnDisable()
    {
        if (Singleton == this)
            Singleton = null;
    }

    public void TakeScreen(string _petName, int _petIndex)
    {
        petName = _petName;
        petIndex = _petIndex;
        takeImage = true;
    }

    void OnPostRender()
    {
        if (takeImage)
        {
            // The flag is cleared before the name check, so a request with an empty name is
            // dropped, not retried.
            takeImage = false;

            if (string.IsNullOrEmpty(petName))
                return;

            string imageDir = Application.persistentDataPath + "/localPet/images/";
            string mobileDir = Application.persistentDataPath + "/";

            // Create a texture for the middle three quarters of the screen
            Texture2D tex = new Texture2D(Screen.width, Mathf.RoundToInt(Screen.height * 0.75f));

            // Read screen contents into the texture
            tex.ReadPixels(new Rect(0, Mathf.RoundToInt(Screen.height * 0.125f), Screen.width, tex.height), 0, 0);

            // Each pixel is checked; on an 800 pixel tall screen the texture holds rows 100 to 699
            // of the frame.
            for (int y = 0; y < tex.height; y++)
            {
                for (int x = 0; x < tex.width; x++)
                {
                    Color checkColor = tex.GetPixel(x, y);
                    // Exact magenta, or red and blue from 130 up to below 255 with green under 10
                    // in 0-255 units, becomes clear; pure magenta needs the Equals test because
                    // Between excludes 255.
                    if (checkColor.Equals(Color.magenta) || (this.Between(checkColor.r * 255.0f, 130, 255) && this.Between(checkColor.g * 255.0f, 0, 10) && this.Between(checkColor.b * 255.0f, 130, 255)))
                        tex.SetPixel(x, y, Color.clear);
                }
            }

            // Apply pushes the edited pixels into the texture.
            tex.Apply();

            byte[] bytes = tex.EncodeToPNG();
            if (!Directory.Exists(imageDir))
                Directory.CreateDirectory(imageDir);
            // For name Cat and index 2 the file is Cat(2).png; an existing file of that name is
            // overwritten.
            string filePath = imageDir + petName + "(" + petIndex + ").png";
            System.IO.File.WriteAllBytes(filePath, bytes);
            Destroy(tex);
        }
    }

    /// <summary>
    /// Waits for the end of the frame, then saves the full screen; here only red and blue from 249
    /// up count as background.
    /// </summary>
    IEnumerator Capture(string _petName, int _petIndex)
    {
        if (string.IsNullOrEmpty(_petName))
            yield break;
        yield return new WaitForEndOfFrame();

        string imageDir = Application.persistentDataPath + "/localPet/images/";
        string mobileDir = Application.persistentDataPath + "/";         
    
            // Create a texture the size of the screen
            Texture2D tex = new Texture2D(Screen.width, Screen.height);              
    
            // Read screen contents into the texture        
		tex.ReadPixels(new Rect(0, 0, Screen.width,Screen.height), 0, 0);
    
			for(int y = 0; y < tex.height; y++)
			{
				for(int x = 0; x < tex.width; x++)
				{
					Color checkColor = tex.GetPixel(x,y);
                    if (checkColor.Equals(Color.magenta) || (this.Between(checkColor.r * 255.0f, 249, 255) && this.Between(checkColor.g * 255.0f, 0, 10) && this.Between(checkColor.b * 255.0f, 249, 255)))
                        tex.SetPixel(x, y, Color.clear);
				}
			}

			
			tex.Apply();
            
            byte[] bytes = tex.EncodeToPNG();
            if(!Directory.Exists(imageDir))
                Directory.CreateDirectory(imageDir);
            string filePath = imageDir + _petName + "("+_petIndex+")" + ".png";
            System.IO.File.WriteAllBytes(filePath, bytes);
            Destroy(tex);
    }

    /// <summary>
    /// Half-open range: min included, max excluded.
    /// </summary>
    private bool Between(float _val, float _min, float _max)
    {
        return (_min <= _val) && (_val < _max);
    }
}
