using UnityEngine;
using System.Collections;

/// <summary>
/// This script controls the loss screen buttons.
/// </summary>

public class EndGameButtons : MonoBehaviour {

  private int colorNumber = 1;
  private UILabel label;
  private Color firstColor;
  private Color secondColor;
  private Color thirdColor;

	/// <summary>
 	/// Initialise the label and assign the colors of the buttons.
  /// </summary>
	void Start () {
    label = GetComponent<UILabel> ();
    // The object name picks both the color cycle and the click action. Any name other than Retry
    // behaves as the menu button.
    if (gameObject.name == "Retry")
    {
      firstColor = Color.red;
      secondColor = Color.green;
      thirdColor = Color.cyan;
    }
    else
    {
      firstColor = Color.cyan;
      secondColor = Color.red;
      thirdColor = Color.green;
    }
    StartCoroutine (LerpColor (1));
  }

  /// <summary>
  /// When clicked, perform actions depending on the script's GO name.
  /// </summary>
  void OnClick()
  {
    if (gameObject.name == "Retry") 
    {
      GameManager.difficulty = Difficulty.easy;

      // GameManager.Update rewrites shootTime and cannonBallSpeed from the score every frame, so
      // these values hold only until then.
      GameManager.cannonBallSpeed = 1;
      GameManager.shootTime = 5;
      // The score is zeroed before the start event fires and the scene reloads.
      EventManager.EnableZeroScore ();
      EventManager.EnableStartTheGame ();
      Application.LoadLevel ("Game");
    }
    else
    {
      Application.LoadLevel ("Menu");
    }
  }
	
	/// <summary>
  /// Lerp between colors.
	/// </summary>
	void Update () {
    if (colorNumber == 1)
    {
      // Eases a fraction of the remaining distance each frame, so the label approaches the target
      // color without landing on it exactly.
      label.color = Color.Lerp (label.color, firstColor, Time.deltaTime * 3);
    }
    if (colorNumber == 2)
    {
      label.color = Color.Lerp (label.color, secondColor, Time.deltaTime * 3);
    }
    if (colorNumber == 3)
    {
      label.color = Color.Lerp (label.color, thirdColor, Time.deltaTime * 3);
    }
  }

  /// <summary>
  /// Steps 1, 2, 3 at t-second intervals, then restarts itself with a one-second interval
  /// indefinitely.
  /// </summary>
  IEnumerator LerpColor(float t)
  {
    yield return new WaitForSeconds (t);

    colorNumber += 1;

    yield return new WaitForSeconds (t);

    colorNumber += 1;

    yield return new WaitForSeconds (t);

    colorNumber = 1;

    StartCoroutine (LerpColor (1));
  }
}
