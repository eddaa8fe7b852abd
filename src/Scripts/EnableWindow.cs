using UnityEngine;

/// <summary>
/// Script that controls the end game screen.
/// </summary>

public class EnableWindow : MonoBehaviour {

  /// <summary>
  /// The buttons GameObject.
  /// </summary>
  public GameObject buttons;

  /// <summary>
  /// Method that enables the end game screen.
  /// </summary>
  public void EnableTheWindow()
  {
    // The buttons object must be assigned in the inspector.
    buttons.SetActive (true);
  }
}
