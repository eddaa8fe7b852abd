/*
 * A Unity component whose Start and Update are empty, so it does nothing.
 */
using UnityEngine;

public class SetName : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
