/*
 * Sends a message to each object in gameObjects; a non-null argument wins over the stored message,
 * and nothing is sent when both are null.
 */
using UnityEngine;

//Transmit sends a message to other gameobjects

public class Transmitter : MonoBehaviour {
	
	public System.Collections.Generic.List<GameObject> gameObjects;
	public string message;
	
	public void TransmitMessage(string _methodName){
		foreach(GameObject go in gameObjects){
			if(_methodName != null){
				go.SendMessage(_methodName);
			}else if(message != null){
				go.SendMessage(message);				
			}
		}
	}
}
