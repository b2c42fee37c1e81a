using UnityEngine;
using System.Collections;

public class ColorButtonSetup : MonoBehaviour {

	void Update() {
		
	}
}
