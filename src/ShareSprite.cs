/*
 * Sets the share button sprite to its Android image when the object wakes.
 */
using UnityEngine;

public class ShareSprite : MonoBehaviour
{
    public UISprite sprite;

    void Awake ()
    {
        sprite.spriteName = "Menu_Button_Share_Android";
    }
}
