using UnityEngine;
using System.Collections;


/// <summary>
/// Script that controls the light effect of the cannon ball.
/// </summary>

public class LightEffect : MonoBehaviour {

  public float time;
  public float speed;
  private bool glow;
	
  /// <summary>
  /// Get the colors and start the glow effect.
  /// </summary>
  void Start () {
    // The parent's color is read once, so a later color change does not reach the light.
    GetComponent<Light> ().color = transform.parent.renderer.material.color;
    StartCoroutine (Delay (time));
  }
  
  /// <summary>
  /// Fade in fade out effect.
  /// </summary>
  void Update () {
    // Intensity changes by speed per frame, not per second.
    if (glow == true)
      GetComponent<Light> ().intensity += speed;
    else
      GetComponent<Light> ().intensity += -speed;
  }

  /// <summary>
  /// Controls the timer for the glow.
  /// </summary>
  /// <param name="t">Time to wait between glows.</param>
  /// <returns>Wait t amount between glows.</returns>
  IEnumerator Delay(float t) {
    // Direction flips each cycle. Later cycles wait for the current value of time, not t.
    glow = !glow;
    yield return new WaitForSeconds (t);
    StartCoroutine (Delay (time));
  }
}
