using UnityEngine;

/// <summary>
/// This script is used for purely demonstrative purpoises in the BasicExample
/// It allows the 'team' to describe some of the points of the demo without having to flit
/// around inside the Editor. 
/// 
/// So, if you've downloaded and opened the BasicDemo for µSeqeuncer, you could use this Script 
/// as reference if you plan on including OnGUI calls in your game.
/// </summary>
public class BasicCharacterControllerGUI : MonoBehaviour {
	
	/// <summary>
	/// OnGUI may run more than once a frame, and GUILayout stacks these areas top to bottom in call
	/// order.
	/// </summary>
	private void OnGUI(){
		GUILayout.TextArea("This is a small Sample Scene, showing how you might seamlessly transition from a Dynamic Gameplay camera into a cutscene.");
		// Gap between the intro text and the controls.
		GUILayout.Space(10);
		GUILayout.TextArea("W, A, S and D : Move Character.");
		GUILayout.TextArea("Move into the RED trigger volume to trigger the small sequence.");
	}
}
