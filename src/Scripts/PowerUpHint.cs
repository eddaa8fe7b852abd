using UnityEngine;

/// <summary>
/// Controls the hint label for the power ups.
/// </summary>

public class PowerUpHint : MonoBehaviour {

  /// <summary>
  /// Timer label.
  /// </summary>
  public UILabel timer;

	/// <summary>
  /// Update the label visibility with the timer return value.
	/// </summary>
	void Update ()
  {
    // The hint is shown exactly while the timer label is enabled, checked every frame.
    if (timer.enabled == true)
      GetComponent<UILabel> ().enabled = true;
    else
      GetComponent<UILabel> ().enabled = false;

  }

	/// <summary>
  /// Set the power up text.
	/// </summary>
  public void SetText (PowerUp power)
  {
    // A value not listed leaves the current text unchanged.
    switch (power)
    {
      case PowerUp.X2:
      GetComponent<UILabel> ().text = "X2 score multiplier";
      break;

      case PowerUp.X5:
      GetComponent<UILabel> ().text = "X5 score multiplier";
      break;

      case PowerUp.UpsideDown:
      GetComponent<UILabel> ().text = "Inverted controls";
      break;

      case PowerUp.LightLies:
      GetComponent<UILabel> ().text = "Don't trust the light!";
      break;

      case PowerUp.Slow:
      GetComponent<UILabel> ().text = "Snail mode";
      break;

      case PowerUp.Speed:
          GetComponent<UILabel> ().text = "Road Runner mode";
      break;

      case PowerUp.SuperCollector:
      GetComponent<UILabel> ().text = "Collect everything!";
      break;
    
      case PowerUp.CannonMute:
      GetComponent<UILabel> ().text = "Broken cannon";
      break;
  
      case PowerUp.Destruction:
      // Destruction clears the hint instead of naming a power-up.
      GetComponent<UILabel>().text = string.Empty;
      break;
    }
  }
}
