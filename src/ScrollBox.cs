/*
 * Lays out immediate-mode GUI buttons in a grid inside a scrollable area. Awake wraps each listed
 * GameObject in a ScrollItem placed by AddScrollItem, and OnGUI draws each item as a texture or
 * text button that calls the item's ButtonFunction. ImportWeb adds an item showing downloaded text
 * and ImportFile puts file text on the last item. ScrollItem keeps a button rect whose corner
 * follows its position and forwards clicks as a ButtonFunction message to its object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class ScrollBox : MonoBehaviour {

    public  GUISkin                 guiStyle;
    public  Rect                    menuArea;       //Area for objects on screen
    public  Rect                    scrollArea;
    public  Rect                     scrollRect;     //Area to draw objects in world
    private Vector2                 scrollPos = Vector2.zero;
    public  int                     marginWidth;
    public  int                     marginHeight;
    public  int                     tileSpacingX;
    public  int                     tileSpacingY;

    private Vector2                 startPos;
    /// <summary>
    /// Column and row of the most recently placed item.
    /// </summary>
    private Point                   scrollIndex;

    public  float                   scrollSpeed;
    private float                   scrollPosition;

    public  List<GameObject>        scrollBoxObjects;
    private List<ScrollItem>        scrollItems;
    public  int                     itemSizeX;
    public  int                     itemSizeY;

    public Texture scrollTexture;
	// Use this for initialization
	void Awake () {

        scrollItems = new List<ScrollItem>();
        // x starts at -1 so the first AddScrollItem moves it to column 0; y starts at 1, so the
        // first row sits one row down.
        scrollIndex = new Point(-1, 1);
        startPos = new Vector2(marginWidth, marginHeight);

        for (int i = 0; i < scrollBoxObjects.Count; i++)
            AddScrollItem(scrollBoxObjects[i], i);
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnGUI()
    {
        // Begin and End calls must nest in this order; item rects are in the scroll view's
        // coordinates set by scrollRect.
        GUI.BeginGroup(menuArea, guiStyle.scrollView);
        scrollPos = GUI.BeginScrollView(scrollArea,
            scrollPos, scrollRect, guiStyle.horizontalScrollbar, guiStyle.verticalScrollbar);

        for (int i = 0; i < scrollItems.Count; i++)
        {
            if (scrollItems[i].itemTexture != null)
            {
                if (GUI.Button(scrollItems[i].itemRect, scrollItems[i].itemTexture))
                    scrollItems[i].ButtonFunction();
            }
            else if (GUI.Button(scrollItems[i].itemRect, "" + scrollItems[i].itemText))
            {
                scrollItems[i].ButtonFunction();
            }
        }

        GUI.EndScrollView();
        GUI.EndGroup();
    }

    /// <summary>
    /// Coroutine, started with StartCoroutine. After the download it adds an empty GameObject as a
    /// new item showing the response text, with its texture cleared so OnGUI draws a text button.
    /// </summary>
    public IEnumerator ImportWeb()
    {
        WWW www = new WWW("http://www.arena-content.example/test.txt");

        yield return www;

        Debug.Log("In import");
        GameObject tempPart = new GameObject();
        AddScrollItem(tempPart, scrollItems.Count);
        scrollItems[scrollItems.Count - 1].itemTexture = null;
        scrollItems[scrollItems.Count - 1].itemText = www.text;
    }

    public IEnumerator AssetTest()
    {
        Debug.Log("In Asset Test");
        WWW www = new WWW("http://www.arena-content.example/Arena.asset");

        yield return www;
        Debug.Log(www.assetBundle.name);
    }

    /// <summary>
    /// Looks for test.txt under persistentDataPath and folderLocation; a missing file logs an error
    /// and changes nothing.
    /// </summary>
    public void ImportFile(string folderLocation)
    {
        string folderPath = Application.persistentDataPath;
        Debug.Log(Application.persistentDataPath);

        string fileName = "test.txt";

        StreamReader reader;

        FileInfo file = new FileInfo(folderPath + "/" + folderLocation + "/" + fileName);

        try
        {
            if (file.Exists)
            {
                reader = file.OpenText();
                string text = reader.ReadToEnd();
                reader.Close();
                // Writes into the last scroll item, so this fails if the list is empty. The catch
                // then logs the error.
                scrollItems[scrollItems.Count - 1].itemText = text;
            }

            else
            {
                Debug.LogError("No file!");
            }
        }

        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Advances the column and wraps to a new row when the unspaced position reaches the right
    /// limit, then places the item with spacing. Example: margins 10, item width 100, spacing 5,
    /// scrollRect width 400: the limit is 290; the first item lands at x 20, and the fourth gives
    /// an unspaced 310, so it starts the next row at column 0.
    /// </summary>
    public void AddScrollItem(GameObject _gameObject, int i)
    {
        scrollIndex.x++;
        Vector2 newPos = new Vector2();
        newPos.x = startPos.x +  (scrollIndex.x * itemSizeX);
        
        if(newPos.x >= scrollRect.width - (itemSizeX + marginWidth))
        {
            scrollIndex.y ++;
            scrollIndex.x = 0;
        }

        // Margins count twice, once through startPos and once more here.
        scrollItems.Add(new ScrollItem(i, _gameObject, new Vector2(startPos.x +
            (scrollIndex.x * (itemSizeX + tileSpacingX)) + marginWidth, startPos.y + 
            (scrollIndex.y * (itemSizeY + tileSpacingY)) + marginHeight), new Point(itemSizeX, itemSizeY))
        );
    }
}

/// <summary>
/// Data for one button: the wrapped object, its index and text, and the rect OnGUI draws it in.
/// </summary>
public class ScrollItem : MonoBehaviour
{
    public  int             index;
    public  string          itemText;
    public  Rect            itemRect;
    public  GameObject      obj;
    
    private Vector2         currentPosition;

    public  Texture         itemTexture = null;

    /// <summary>
    /// Setting the position also moves the rect's corner, leaving its size.
    /// </summary>
    public Vector2 CurrentPosition
    {
        get {return currentPosition;}

        set 
        {
            currentPosition = value;

            itemRect.x = currentPosition.x;
            itemRect.y = currentPosition.y;
        }
    }

    /// <summary>
    /// Takes the wrapped object's GUITexture texture; the rect is set only when that texture
    /// exists, sized to it.
    /// </summary>
    public ScrollItem(int _index, GameObject _obj, Vector2 _position)
    {
        index = _index;
        obj = _obj;
        currentPosition = _position;

        itemTexture = obj.guiTexture.texture;

        if (itemTexture != null)
        {
            Debug.Log("NO TEXTURE");
            itemRect = new Rect(currentPosition.x, currentPosition.y,
               itemTexture.width, itemTexture.height);
        }
    }

    /// <summary>
    /// Used by AddScrollItem; the rect is first sized to the texture, or zero without one, then
    /// overridden by _itemSize, so every item gets the fixed size.
    /// </summary>
    public ScrollItem(int _index, GameObject _obj, Vector2 _position, Point _itemSize)
    {
        index = _index;
        obj = _obj;
        // The setter places the button rect too, so an object without a GUITexture keeps it.
        CurrentPosition = _position;

        // Any exception here is swallowed; the size lines below run either way.
        try
        {
            if (obj.guiTexture.texture != null)
            {
                itemTexture = obj.guiTexture.texture;

                itemRect = new Rect(currentPosition.x, currentPosition.y,
                   itemTexture.width, itemTexture.height);
            }

            else
            {
                Debug.Log("No Texture");

                itemRect = new Rect(currentPosition.x, currentPosition.y, 0, 0);
            }
        }

        catch
        {

        }

        itemRect.width = _itemSize.x;
        itemRect.height = _itemSize.y;
    }

    /// <summary>
    /// Needs itemTexture set; text-only items have none.
    /// </summary>
    public Point GetTextureSize()
    {
        return new Point(itemTexture.width, itemTexture.height);
    }

    /// <summary>
    /// Objects tagged PetPart are cloned and the clone gets the ButtonFunction message first; the
    /// original object gets it in every case.
    /// </summary>
    public virtual void ButtonFunction()
    {
        if (obj.tag == "PetPart")
        {
            Debug.Log("TESTEST");
            GameObject tempPart = (GameObject)Instantiate(obj);
            tempPart.SendMessage("ButtonFunction");
        }

        obj.SendMessage("ButtonFunction");
    }
}
