//Make a game object visible or not visible upon a click
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
    public bool state = true;
    

	/// <summary>
	/// Each click sets target to state rather than toggling, so repeated clicks have no further
	/// effect.
	/// </summary>
	void OnClick ()
	{
        
        if (target != null)
        {
            NGUITools.SetActive(target, state);
        }
        
	}
}
