using UnityEngine;

/// <summary>
/// This is the main game manager.
/// </summary>

public class GameManager : MonoBehaviour
{
  /// <summary>
  /// Static state survives scene loads. Lost resets the power-up related values.
  /// </summary>
  public static float slowSpeed = 1f;
  public static int modeLevel;
  public static bool hasPowerUp;
  public static bool lightLies;
  public static bool superCollector;

  /// <summary>
  /// Multiplier value.
  /// </summary>
  public static int multiplier = 1;

  /// <summary>
  /// Holds the score value.
  /// </summary>
  private int score;
  private int level = 1;

  /// <summary>
  /// Fired when the balls explode.
  /// </summary>
  public GameObject destructObject;

  /// <summary>
  /// Audio source for this GO.
  /// </summary>
  public AudioSource audio;

  /// <summary>
  /// Audio source for the music.
  /// </summary>
  public AudioSource music;

  /// <summary>
  /// Game sounds.
  /// </summary>
  public AudioClip[] sounds;

  /// <summary>
  /// GOs tagged by manager.
  /// </summary>
  public GameObject[] objects;

  /// <summary>
  /// The frequency of firing.
  /// </summary>
  public static int shootTime;

  /// <summary>
  /// How many balls have been shot.
  /// </summary>
  public static int shots;

  /// <summary>
  /// The ball's speed.
  /// </summary>
  public static float cannonBallSpeed;

  public static Difficulty difficulty;

	/// <summary>
  /// Dont destroy on load.
	/// </summary>
	void Awake()
  {
    // Persists across loads. Update destroys a second Manager-tagged copy if one appears.
    DontDestroyOnLoad (this);
  }

  /// <summary>
  /// Play music at the start.
  /// </summary>
  void Start() 
  {
    if(music.enabled == true)
    {
      music.Play ();
    }
  }

  /// <summary>
  /// Subscribe to events.
  /// </summary>
  void OnEnable()
  {
    // Paired with OnDisable so the static events never keep a disabled manager.
    EventManager.IncreaseScore += IncreaseScore;
    EventManager.Lost += Lost;
    EventManager.ZeroScore += ZeroTheScore;
    EventManager.BallExplode += BallExplodeSFX;
    EventManager.StartTheGame += StartGame;
  }
  
  /// <summary>
  /// Unsubscribe from events.
  /// </summary>
  void OnDisable()
  {
    EventManager.IncreaseScore -= IncreaseScore;
    EventManager.Lost -= Lost;
    EventManager.ZeroScore -= ZeroTheScore;
    EventManager.BallExplode -= BallExplodeSFX;
    EventManager.StartTheGame -= StartGame;
  }

  /// <summary>
  /// Ball exploding SFX.
  /// </summary>
  void BallExplodeSFX()
  {
    audio.clip = sounds [2];
    audio.Play ();
  }

  public void StartGame()
  {
    audio.clip = sounds [0];
    audio.Play ();
  }

  /// <summary>
  /// Check different stuff in update.
  /// </summary>
  void Update()
  {
    // Scores 1 to 14 match no case, so the values set at 0 stay in force. From 55 up, the speed
    // stays at 5. A multiplier can jump the score past a band.
    switch (score)
    {
      case 0:
      {
        shootTime = 2;
        cannonBallSpeed = 1.5f;
      }
      break;

      case >= 15 and < 25:
      {
        shootTime = 2;
        cannonBallSpeed = 2.0f;
      }
      break;
        
      case >= 25 and < 35:
      {
        shootTime = 2;
        cannonBallSpeed = 2.5f;
      }
      break;
        
      case >= 35 and < 45:
      {
        shootTime = 2;
        cannonBallSpeed = 3.0f;
      }
      break;
        
      case >= 45 and < 55:
      {
          shootTime = 1;
          cannonBallSpeed = 4.0f;
      }
      break;
        
      case >= 55:
      {
        shootTime = 1;
        cannonBallSpeed = 5.0f;
      }
      break;
    }

    // Labels are looked up by tag every frame, and a tag absent from the scene is skipped.
    if (GameObject.FindGameObjectWithTag ("Score"))
         GameObject.FindGameObjectWithTag ("Score").GetComponent<UILabel> ().text = score.ToString ();

    if (GameObject.FindGameObjectWithTag ("HighScore"))
      GameObject.FindGameObjectWithTag ("HighScore").GetComponent<UILabel> ().text = PlayerPrefs.GetInt ("HighScore").ToString ();

    if (GameObject.FindGameObjectWithTag ("HighScoreHard"))
      GameObject.FindGameObjectWithTag ("HighScoreHard").GetComponent<UILabel> ().text = PlayerPrefs.GetInt ("HighScoreHard").ToString ();

    // Only the case of exactly two Manager-tagged objects is handled.
    objects = GameObject.FindGameObjectsWithTag ("Manager");
    if (objects.Length == 2)
      Destroy (objects[1]);
  }

  /// <summary>
  /// Actions for the IncreaseScore event.
  /// </summary>
  void IncreaseScore()
  {
    // Example: with multiplier 5, each catch adds 5.
    score += 1 * multiplier;
  }

  /// <summary>
  /// Actions for the Lost event.
  /// </summary>
  void Lost()
  {
    hasPowerUp = false;
    slowSpeed = 1;
    lightLies = false;
    superCollector = false;
    multiplier = 1;
    // GameObject.Find only returns active objects, so Pause must be active when the game is lost.
    GameObject.Find ("Pause").SetActive (false);

    // A zero score is never submitted. The text suffix marks mode 1.
    if (score != 0)
    {
      if (modeLevel == 0) {
        EventManager.EnableSubmitScores(score.ToString () + " Points", score);
      }
      else
      {
        EventManager.EnableSubmitScores(score.ToString () + " Points (Impossible mode)", score);
      }
    }

    audio.clip = sounds[1];
    audio.Play ();

    // High scores are kept per mode, under HighScore and HighScoreHard.
    if (modeLevel == 0)
    {
      if (score > PlayerPrefs.GetInt ("HighScore"))
        PlayerPrefs.SetInt ("HighScore", score);
    }
    else
    {
      if (score > PlayerPrefs.GetInt ("HighScoreHard"))
        PlayerPrefs.SetInt ("HighScoreHard", score);
    }

    // The explosion is spawned at the player's position before the player is destroyed, so this
    // must come before the Destroy.
    Instantiate(destructObject, GameObject.FindGameObjectWithTag("Player").transform.position, Quaternion.identity);
    GetComponentInChildren<PowerUpSounds> ().PlaySFX (PowerUp.Destruction);
    Destroy(GameObject.FindGameObjectWithTag("Player"));
    // EndScreen, TheScore and PowerUp must all be active objects with these exact names.
    GameObject.Find ("EndScreen").GetComponent<EnableWindow> ().EnableTheWindow ();
    GameObject.Find ("TheScore").transform.localPosition = new Vector3 (175, 450, 0);
    GameObject.Find ("PowerUp").SetActive (false);
  }

  /// <summary>
  /// Actions for the ZeroScore event.
  /// </summary>
  void ZeroTheScore()
  {
    score = 0;
    // The shot count resets together with the score.
    shots = 0;
  }

  public void Torteria()
  {
    Application.OpenURL ("http://www.studio-site.example");
  }
}
