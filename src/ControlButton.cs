/*
 * NGUI press receiver for an on-screen control button, identified by its key string.
 */
using UnityEngine;

public class ControlButton : MonoBehaviour {
    public string key;	
	void OnPress(bool isPressed){
        if(!isPressed) {
        }
	}

}
