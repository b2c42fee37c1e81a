/*
 * In Awake, sets the panel's clip region width from one of four values chosen by screen aspect
 * ratio, matched within 0.03 as in ManualAnchor; the fields named Pos hold widths.
 */
using UnityEngine;

public class ScrollAnchor : MonoBehaviour
{
    public UIPanel panel = null;
    public float twoThreePos;
    public float threeFourPos;
    public float nineSixteenPos;
    public float tenSixteenPos;

    void Awake()
    {
        SetPosition();
    }

    private void SetPosition()
    {
        float aspect = (float)Screen.width / (float)Screen.height;
        // Width used when no ratio matches, such as on a landscape screen.
        float width = 2400;
        float tolerance = 0.030f;

        if (Mathf.Abs(aspect - 2f / 3f) <= tolerance)             //2:3
            width = twoThreePos;

        else if (Mathf.Abs(aspect - 3f / 4f) <= tolerance)       //3:4 and 15:20
            width = threeFourPos;

        else if (Mathf.Abs(aspect - 9f / 16f) <= tolerance)      //9:16
            width = nineSixteenPos;

        else if (Mathf.Abs(aspect - 10f / 16f) <= tolerance)     //10:16
            width = tenSixteenPos;

        panel.baseClipRegion = new Vector4(panel.baseClipRegion.x, panel.baseClipRegion.y, width, panel.baseClipRegion.w);
    }
}
