/*
 * Tags a parts button with one of ten part categories and its panel; ButtonFunction does nothing.
 */
using UnityEngine;

public class PartCategory : MonoBehaviour {

    public enum ButtonCategory
    { 
        Arm,
        Body,
        Ears,
        Eyes,
        Foot,
        Head,
        Mouth,
        Nose,
        Tail,
        Whiskers
    }

    public  ButtonCategory            currentCategory;

    public  PartsCategoryPanel        panel;

    void ButtonFunction()
    {

    }
}
