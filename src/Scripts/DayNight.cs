/*
 * Picks day or night once from the device's local clock when the object wakes and keeps the object
 * alive across scene loads. Every frame it then recolours the main camera background and the named
 * labels of the current scene to match. Day gives a white background with black text and night the
 * reverse, so the text stays readable.
 */
using UnityEngine;
using System;

/// <summary>
/// Script that controls day and night time change.
/// </summary>

public class DayNight : MonoBehaviour
{
  /// <summary>
  /// Static so other scripts can read it; only Awake assigns it.
  /// </summary>
  public static DayTime currentTime;

  /// <summary>
  /// Actions for Awake method.
  /// </summary>
  void Awake()
  {
    DontDestroyOnLoad (this);

    // Hours 5 through 18 inclusive count as day, so 18:59 is day and 19:00 is night.
    if(DateTime.Now.Hour >= 05 && DateTime.Now.Hour <= 18 )
    {
      currentTime = DayTime.day;
      return;
    }
    currentTime = DayTime.night;
  }

  /// <summary>
  /// Activate certain actions, depending on the time of the day.
  /// </summary>
  void Update ()
  {
    // This runs every frame, so labels in a newly loaded Menu or Game scene are recoloured without
    // any event.
    if (currentTime == DayTime.day)
    {
      Camera.main.backgroundColor = Color.white;
      if(Application.loadedLevelName == "Menu") 
      {
        GameObject.Find ("Tap").GetComponent<UILabel> ().color = Color.black;
        GameObject.Find ("HighScore").GetComponent<UILabel> ().color = Color.black;
        GameObject.Find ("HighScoreValue").GetComponent<UILabel> ().color = Color.black;
      }
      if (Application.loadedLevelName == "Game") 
      {
        GameObject.Find ("Score").GetComponent<UILabel> ().color = Color.black;
        GameObject.Find ("ScoreAmount").GetComponent<UILabel> ().color = Color.black;
      }
    }
    else
    {
      Camera.main.backgroundColor = Color.black;
      if(Application.loadedLevelName == "Menu") 
      {
        GameObject.Find ("Tap").GetComponent<UILabel> ().color = Color.white;
        GameObject.Find ("HighScore").GetComponent<UILabel> ().color = Color.white;
        GameObject.Find ("HighScoreValue").GetComponent<UILabel> ().color = Color.white;
      }
      if (Application.loadedLevelName == "Game") 
      {
        GameObject.Find ("Score").GetComponent<UILabel> ().color = Color.white;
        GameObject.Find ("ScoreAmount").GetComponent<UILabel> ().color = Color.white;
      }
    }
  }
}
