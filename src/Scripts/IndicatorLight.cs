using UnityEngine;

/// <summary>
/// Matches the color of the light to that of the indicator.
/// </summary>

public class IndicatorLight : MonoBehaviour {

  public GameObject indicator;
	
	// Update is called once per frame
	void Update () {
    // Copied every frame, so the light follows any change to the indicator's material color.
    GetComponent<Light>().color = indicator.renderer.material.color;
	}
}
