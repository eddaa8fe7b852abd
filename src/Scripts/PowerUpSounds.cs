/*
 * Plays the clip that matches a power-up kind through one shared AudioSource. Each call replaces
 * the clip, so a new sound cuts off the one still playing.
 */
using UnityEngine;

/// <summary>
/// Script that plays the power up SFX.
/// </summary>

public class PowerUpSounds : MonoBehaviour {
  
  public AudioClip[] sfx;
  public AudioSource audio;

  /// <summary>
  /// Clip indices follow the cases below, with X2 and X5 sharing index 0, so sfx needs at least
  /// eight clips to reach Destruction at index 7. Values not listed play nothing.
  /// </summary>
  public void PlaySFX (PowerUp power)
  {
    switch (power)
    {
      case PowerUp.X2:
      audio.clip = sfx [0];
      audio.Play ();
      break;

      case PowerUp.X5:
      audio.clip = sfx [0];
      audio.Play ();
      break;

      case PowerUp.UpsideDown:
      audio.clip = sfx [1];
      audio.Play ();
      break;

      case PowerUp.LightLies:
      audio.clip = sfx [2];
      audio.Play ();
      break;

      case PowerUp.Slow:
      audio.clip = sfx [3];
      audio.Play ();
      break;

      case PowerUp.SuperCollector:
      audio.clip = sfx [4];
      audio.Play ();
      break;

      case PowerUp.CannonMute:
      audio.clip = sfx [5];
      audio.Play ();
      break;

      case PowerUp.Speed:
          audio.clip = sfx[6];
          audio.Play();
      break;

      case PowerUp.Destruction:
          audio.clip = sfx[7];
          audio.Play();
      break;
    }
  }
}
