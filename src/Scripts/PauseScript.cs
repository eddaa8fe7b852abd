using UnityEngine;

/// <summary>
/// Controls the pausing script.
/// </summary>
public class PauseScript : MonoBehaviour {


  public GameObject dimSprite;
  bool paused;

  /// <summary>
  /// Method that controls the pausing feature.
  /// </summary>
  public void DimAction()
  {
    if (paused == true)
    {
      dimSprite.SetActive (false);
      paused = false;
      // A time scale of 0 also halts physics steps and scaled-time waits such as the shooting
      // timer.
      Time.timeScale = 1f;
    }
    else
    {
      dimSprite.SetActive (true);
      paused = true;
      Time.timeScale = 0f;
    }
  }
}
