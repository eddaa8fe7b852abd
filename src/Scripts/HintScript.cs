using UnityEngine;
using System.Collections;

/// <summary>
/// Play the fade in fade out animation.
/// </summary>

public class HintScript : MonoBehaviour {

  private bool visible;
  private bool canPress = true;

  /// <summary>
  /// Controls the hint animation.
  /// </summary>
  public void HintAction()
  {
    // Presses are ignored for one second after each toggle, so Show and Hide triggers cannot
    // stack.
    if (canPress == true) 
    {
      if (visible == false)
      {
        // Needs an Animator in the children with Show and Hide triggers.
        GetComponentInChildren<Animator> ().SetTrigger ("Show");
        visible = true;
        canPress = false;
        StartCoroutine (Delay (1));
      }
      else
      {
          GetComponentInChildren<Animator> ().SetTrigger ("Hide");
          visible = false;
          canPress = false;
          StartCoroutine (Delay (1));
      }
    }
  }

  /// <summary>
  /// Timer for the press time.
  /// </summary>
  /// <param name="time">Time to wait.</param>
  /// <returns>Wait for given time.</returns>
  IEnumerator Delay(float time)
  {
    yield return new WaitForSeconds (time);
    canPress = true;
  }
}
