/*
 * Logs every joystick name Unity reports at startup, then a marker line.
 */
using UnityEngine;

public class GetJoystickNames : MonoBehaviour {

	
	void Start () {

		foreach (string name in Input.GetJoystickNames())
		{
			Debug.Log( name ) ; 
		}
		
		Debug.Log( "hi!" ) ; 
	}
	
	void Update () {

	}

}
