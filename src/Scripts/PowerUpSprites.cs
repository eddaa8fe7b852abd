using UnityEngine;

/// <summary>
/// Script that shows the power up icon.
/// </summary>

public class PowerUpSprites : MonoBehaviour {

  /// <summary>
  /// One icon for each power up, in the order of the PowerUp enum.
  /// </summary>
  public Sprite[] sprites;

  /// <summary>
  /// Show the icon of the given power up.
  /// </summary>
  public void SetSprite (PowerUp power)
  {
    GetComponent<UI2DSprite> ().sprite2D = sprites [(int)power];
  }
}
