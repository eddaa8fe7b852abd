using UnityEngine;

/// <summary>
/// Event manager class - holds all the custom events.
/// </summary>

public class EventManager : MonoBehaviour
{
  /// <summary>
  /// Event for increasing the score.
  /// </summary>
  public static event Stats IncreaseScore;

  /// <summary>
  /// Event for changing the score to zero.
  /// </summary>
  public static event Stats ZeroScore;

  /// <summary>
  /// Event for losing the game.
  /// </summary>
  public static event Stats Lost;

  /// <summary>
  /// Event for increasing the difficulty.
  /// </summary>
  public static event Difficulty IncreaseDifficulty;

  /// <summary>
  /// Event for changing the player's colour.
  /// </summary>
  public static event Player ChangeColor;

  /// <summary>
  /// Event for when the ball explodes.
  /// </summary>
  public static event Enemy BallExplode;

  /// <summary>
  /// Event for starting the game.
  /// </summary>
  public static event Game StartTheGame;

  /// <summary>
  /// Event for submitting the score to the ranking page.
  /// </summary>
  public static event Scores SubmitScore;
  
  /// <summary>
  /// Events are static and outlive scenes, so every subscriber removes its handlers in OnDisable to
  /// avoid calls on destroyed objects.
  /// </summary>
  public delegate void Stats();

  public delegate void Difficulty();

  public delegate void Player();

  public delegate void Enemy();

  /// <summary>
  /// Carries the score both as display text and as a number.
  /// </summary>
  public delegate void Scores(string score, int scoreVal);

  public delegate void Game();

  /// <summary>
  /// Calls the Increase Score event.
  /// </summary>
  public static void EnableIncreaseScore()
  {
    // Invoking an event with no subscribers throws NullReferenceException. Each Enable method
    // checks first.
    if (IncreaseScore != null)
    {
      // GameManager adds the score and Player plays its sound. Handlers run in subscription order,
      // and an exception stops the ones after it.
      IncreaseScore();
    }
  }

  /// <summary>
  /// Calls the Lost event.
  /// </summary>
  public static void EnableLost()
  {
    if (Lost != null)
    {
      Lost();
    }
  }

  /// <summary>
  /// Calls the Zero Score event.
  /// </summary>
  public static void EnableZeroScore()
  {
    if (ZeroScore != null)
    {
      ZeroScore();
    }
  }

  /// <summary>
  /// Calls the Increase Difficulty event.
  /// </summary>
  public static void EnableIncreaseDifficulty()
  {
    if (IncreaseDifficulty != null)
    {
      IncreaseDifficulty();
    }
  }

  /// <summary>
  /// Calls the Change Color event.
  /// </summary>
  public static void EnableChangeColor()
  {
    if (ChangeColor != null)
    {
      ChangeColor();
    }
  }

  /// <summary>
  /// Calls the Ball explodes event.
  /// </summary>
  public static void EnableBallExplode()
  {
    if (BallExplode != null)
    {
      BallExplode();
    }
  }

  /// <summary>
  /// Calls the Start the game event.
  /// </summary>
  public static void EnableStartTheGame()
  {
    if (StartTheGame != null)
    {
      StartTheGame();
    }
  }

  /// <summary>
  /// Calls the Submit a score event.
  /// </summary>
  /// <param name="score">Formatted score value</param>
  /// <param name="scoreVal">Numerical score value</param>
  public static void EnableSubmitScores(string score, int scoreVal)
  {
    if (SubmitScore != null)
    {
      // Only raised from GameManager.Lost, and only for a score above zero.
      SubmitScore(score, scoreVal);
    }
  }
}
