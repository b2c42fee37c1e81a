/*
 * Once at Start, picks a stored x position by matching the screen's width-to-height ratio against
 * four portrait ratios within 0.03, then moves the object there, keeping y and z.
 */
using UnityEngine;

public class ManualAnchor : MonoBehaviour
{
    public float twoThreePos;
    public float threeFourPos;
    public float nineSixteenPos;
    public float tenSixteenPos;

    // Use this for initialization
    void Start()
    {
        SetPosition();
    }

    private void SetPosition()
    {
        // Example: 768 by 1024 gives 0.75 and matches 3:4; a landscape or unlisted ratio matches
        // none and x becomes 0.
        float aspect = (float)Screen.width / (float)Screen.height;
        float xPos = 0f;
        float tolerance = 0.030f;

        if (Mathf.Abs(aspect - 2f / 3f) <= tolerance)             //2:3
            xPos = twoThreePos;

        else if (Mathf.Abs(aspect - 3f / 4f) <= tolerance)       //3:4 and 15:20
            xPos = threeFourPos;

        else if (Mathf.Abs(aspect - 9f / 16f) <= tolerance)      //9:16
            xPos = nineSixteenPos;

        else if (Mathf.Abs(aspect - 10f / 16f) <= tolerance)     //10:16
            xPos = tenSixteenPos;

        transform.localPosition = new Vector3(xPos, transform.localPosition.y, transform.localPosition.z);
    }
}
