using UnityEngine;
using System.IO;
using System;

public class PetShare : MonoBehaviour
{
    public GameObject frame;
	public Pet pet;
	public UITexture uiTexture;
    public UILabel photoLabel;
    public UIButton invisibleButton;
	public Camera cam;
    public SpriteRenderer[] clouds;

	bool sharePet = false;
	
	void Start ()
	{
		pet = GameObject.Find("Pet").GetComponent<Pet>();
	}
	
    public void Hide()
    {
        cam.depth = -100;
        cam.cullingMask = 0;
    }

    public void SharePet ()
	{
        frame.SetActive(true);
		cam.depth = -100;
		photoLabel.text = pet.petName.ToUpper();
		sharePet = true;

        for (int i = 0; i < clouds.Length; i++)
		{
			clouds[i].transform.localPosition = new Vector3(UnityEngine.Random.Range(-750f, 750f), UnityEngine.Random.Range(-550f, 1800f), 0);
			clouds[i].transform.localScale = Vector3.one * UnityEngine.Random.Range(100f, 400f);
			clouds[i].color = new Color(1,1,1,UnityEngine.Random.Range(.1f, .7f));	
		}
		
		uiTexture.enabled = false;
		cam.cullingMask = (1 << LayerMask.NameToLayer("Default")) | (1 << LayerMask.NameToLayer("Tutorial")) | (1 << LayerMask.NameToLayer("Background"));

	}
	
	void Share (Texture2D texture)
	{
        if (texture == null)
        {
            Debug.Log("NO TEXTURE");
            return;
        }
		cam.depth = 3;
        cam.cullingMask = (1 << LayerMask.NameToLayer("Tutorial"));
        frame.SetActive(false);

        uiTexture.alpha = 1;
        uiTexture.transform.localPosition = new Vector3(37, 875);
        uiTexture.transform.localRotation = Quaternion.Euler(Vector3.forward * -4);

        uiTexture.mainTexture = texture;
		uiTexture.enabled = true;

        uiTexture.SetDimensions(uiTexture.mainTexture.width * 2, uiTexture.mainTexture.height * 2);
		uiTexture.SetDirty();

        if(Application.isEditor)
        {
		    byte[] bytes = texture.EncodeToPNG();
		    string filePath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "/shareImage.png";
            File.WriteAllBytes(filePath, bytes);
        }
	    string shareMessage = "Check out my Sky Pet " + pet.petName + "! You can create your own at http://www.game-studio.example/skypets";
		
        #if UNITY_ANDROID && !UNITY_EDITOR
            Debug.Log("SHARING FROM ANDROID");

	        AndroidSocialGate.StartShareIntent("Share a Sky Pet!", shareMessage, texture, string.Empty);
        #endif
	}
	
	void OnPostRender () {

		if(sharePet)
		{
			sharePet = false;
			Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
			tex.ReadPixels(new Rect(0,0,Screen.width, Screen.height), 0 , 0, false);
			
			tex.Apply();
            
            Share(tex);
		}
	}
	
	bool Between (float _val, float _min, float _max)
	{
		return _min <= _val && _val < _max;
	}
}
