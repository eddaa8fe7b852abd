using UnityEngine;
using System.Collections;

/// <summary>
/// This script controls the loss screen buttons.
/// </summary>

public class EndGameButtons : MonoBehaviour {

  private int x = 1;
  private UILabel label;
  private Color cyan;
  private Color red;
  private Color green;

	/// <summary>
 	/// Initialise the label and assign the colors of the buttons.
  /// </summary>
	void Start () {
    label = GetComponent<UILabel> ();
    if (gameObject.name == "Retry")
    {
      cyan = Color.red;
      red = Color.green;
      green = Color.cyan;
    }
    else
    {
      cyan = Color.cyan;
      red = Color.red;
      green = Color.green;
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

      GameManager.cannonBallSpeed = 1;
      GameManager.shootTime = 5;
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
    if (x == 1)
    {
      label.color = Color.Lerp (label.color, cyan, Time.deltaTime * 3);
    }
    if (x == 2)
    {
      label.color = Color.Lerp (label.color, red, Time.deltaTime * 3);
    }
    if (x == 3)
    {
      label.color = Color.Lerp (label.color, green, Time.deltaTime * 3);
    }
  }

  IEnumerator LerpColor(float t)
  {
    yield return new WaitForSeconds (t);

    x += 1;

    yield return new WaitForSeconds (t);

    x += 1;

    yield return new WaitForSeconds (t);

    x = 1;

    StartCoroutine (LerpColor (1));
  }
}
