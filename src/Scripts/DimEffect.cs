using UnityEngine;
using System.Collections;

/// <summary>
/// Fade in and out effect for the warning label.
/// </summary>

public class DimEffect : MonoBehaviour {

  public UILabel[] labels;
  public Color newColor1;
  public Color newColor2;
  public bool canSkip;
  public bool fade;

	/// <summary>
  /// Get the label component and initialize the delay.
  /// </summary>
  void Start ()
  {
    // Needs at least two UILabel children, read by index in Update.
    labels = GetComponentsInChildren<UILabel>();
    StartCoroutine (StartDelay (3));
  }
	
  /// <summary>
   /// FadeIn fadeOut effect for the label.
   /// </summary>
	void Update ()
  {
    
    labels[0].color = newColor1;
    labels[1].color = newColor2;
    if (fade == false)
    {
      // Steps are per frame, not per second. From alpha 0, full opacity takes 100 frames. Fading
      // out runs twice as fast.
      newColor1.a += 0.01f;
      newColor2.a += 0.01F;
    }
    else
    {
      newColor1.a -= 0.02f;
      newColor2.a -= 0.02f;
    }

    // A click skips ahead only after the first delay has passed.
    if (canSkip == true && Input.GetMouseButtonDown (0))
      Application.LoadLevel ("Menu");
	}

  /// <summary>
  /// Delay until the label is fully opaque.
  /// </summary>
  /// <param name="time">Time to wait.</param>
  /// <returns>Wait the amount of time.</returns>
  IEnumerator StartDelay(float time)
  {
    yield return new WaitForSeconds (time);
    canSkip = true;
    // Fade-out starts here, and the menu loads two seconds later unless a click skipped it.
    fade = true;
    yield return new WaitForSeconds (2f);
    Application.LoadLevel ("Menu");
  }
}
