/*
 * On Start, passes six JustAnEnum values to Test, including the combined RedOrBlue and
 * AnythingButYellow.
 */
using UnityEngine;

public class EnumTest : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		Test(JustAnEnum.Red);
		Test(JustAnEnum.Yellow);
		Test(JustAnEnum.Orange);
		Test(JustAnEnum.Blue);
		Test(JustAnEnum.RedOrBlue);
		Test(JustAnEnum.AnythingButYellow);
	}
	
	void Test(JustAnEnum color)
	{

	}
}
