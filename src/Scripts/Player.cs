using UnityEngine;
using System.Collections;

/// <summary>
/// Main script for the player - fires the cannon balls, takes input from the user.
/// </summary>

public class Player : MonoBehaviour {

  /// <summary>
  /// The meshes.
  /// </summary>
  public Material m1;
  public Material m2;
  public Material m3;
  public Material m4;

  /// <summary>
  /// The cannon ball.
  /// </summary>
  public GameObject cannonBallPrefab;

  /// <summary>
  /// The cannon hole.
  /// </summary>
  public GameObject cannonHole;

  /// <summary>
  /// THe color indicator.
  /// </summary>
  public GameObject indicator;
  private Vector3 startPos;
  private Vector3 endPos;
  private Vector3 pos;
  private bool beenChecked;
  private bool pressed;

  public Colors preLastC;
  public Colors lastC;
  public Colors currentC;
  
  //Sound
  public AudioClip[] sounds;
  public AudioSource audio;

  public GameObject normalLight;
  public GameObject flashLight;

  /// <summary>
  /// The speed of the movement.
  /// </summary>
  public int speed = 1;

  /// <summary>
  /// The goal color.
  /// </summary>
  public static Colors goalColor;

  /// <summary>
  /// 1 means normal controls and -1 inverted. It is static, so Start resets it each load.
  /// </summary>
  public static int invertControls = 1;
  
  /// <summary>
  /// Subscribe to events.
  /// </summary>
  void OnEnable()
  {
    EventManager.ChangeColor += ChangePlayerColor;
    EventManager.IncreaseScore += ScoreSFX;
  }
  
  /// <summary>
  /// Unsubscribe from events.
  /// </summary>
  void OnDisable()
  {
    EventManager.ChangeColor -= ChangePlayerColor;
    EventManager.IncreaseScore -= ScoreSFX;
  }

  /// <summary>
  /// Checks if it's power up, then shoots the cannon ball.
  /// </summary>
  /// <param name="time">Time to wait before shooting.</param>
  /// <returns>Wait for given time.</returns>
  IEnumerator StartShooting(float time)
  {
    // Fires one ball per call and then schedules the next call. StopShooting ends the loop by
    // stopping every coroutine on this component.
    yield return new WaitForSeconds (time);

    GameManager.shots++;

    //Instantiate the cannon ball from the hole with the rotation
    GameObject newCannonBall = (GameObject)Instantiate (cannonBallPrefab, cannonHole.transform.position, cannonHole.transform.rotation);

    preLastC = lastC;

    ShootSFX ();

    // At most one power-up ball at a time. The flag is set when one spawns and cleared when it
    // leaves unseen or the game is lost.
    if (GameManager.hasPowerUp == true)
    {
      newCannonBall.GetComponent<CannonBall> ().SetTheColor (RandomColor ());
      newCannonBall.GetComponent<CannonBall> ().powerUp = false;
    }
    else
    {
      // One chance in three while no power-up is active.
      if (PowerUpRandom () == true)
      {
        // theColor stays at its default for a power-up ball, and CannonBall.Start skips
        // recoloring, so the white stays.
        newCannonBall.GetComponent<CannonBall> ().renderer.material.color = Color.white;
        newCannonBall.GetComponent<CannonBall> ().powerUp = true;
        GameManager.hasPowerUp = true;
      }
      else
      {
        newCannonBall.GetComponent<CannonBall> ().SetTheColor (RandomColor ());
        newCannonBall.GetComponent<CannonBall> ().powerUp = false;
      }
    }

    // shootTime is read after each shot, so a new difficulty band applies from the next interval.
    yield return new WaitForSeconds (GameManager.shootTime);
    StartCoroutine (StartShooting (0));      
  }

  /// <summary>
  /// Initialise the script on start.
  /// </summary>
  void Start()
  {

    // Mirrors the enabled state of the GameManager audio. Needs an object named GameManager.
    if (GameObject.Find ("GameManager").GetComponent<AudioSource> ().enabled == true)
    {
      GetComponent<AudioSource> ().enabled = true;
    }
    else
    {
      GetComponent<AudioSource> ().enabled = false;
    }

    invertControls = 1;

    RandomMaterial ();

    if (GameManager.modeLevel == 1)
    {
      flashLight.SetActive (true);
      normalLight.SetActive (false);
    }
    else
    {
      flashLight.SetActive (false);
      normalLight.SetActive (true);
    }
    // The first goal color is chosen before any ball is fired.
    ChangePlayerColor ();
    StartCoroutine (StartShooting (1));
  }
  
  /// <summary>
  /// Moves the player in given direction, multiplied by the speed and rotates the player.
  /// </summary>
  void FixedUpdate()
  {
    // One degree around z per fixed step.
    transform.Rotate(Vector3.forward);

    if (pressed == true) {
      // Mouse delta is scaled by 15, flipped by invertControls and damped by slowSpeed. Force
      // applies only while the button is held.
      Vector3 movement = (new Vector3 (Input.GetAxis ("Mouse X") * 15 * invertControls , Input.GetAxis ("Mouse Y") * 15 * invertControls, 0.0f));
      GetComponent<Rigidbody>().AddForce (movement * GameManager.slowSpeed);
    }
  }

  /// <summary>
  /// Clamps the movement.
  /// </summary>
  void Update()
  {
    // Speed is capped at 3 units per second.
    rigidbody.velocity = Vector3.ClampMagnitude (rigidbody.velocity, 3f);
    pos = Camera.main.WorldToViewportPoint (transform.position);
    
    if (Input.GetMouseButtonDown (0)) {
      pressed = true;
    }
  
    if (Input.GetMouseButtonUp (0)) {
      pressed = false;
    }
  }

  /// <summary>
  /// Called when becomes visible, resets the bool.
  /// </summary>
  void OnBecameVisible() {
    beenChecked = false ;
  }

  /// <summary>
  /// Called when becomes invisible, checks the position.
  /// </summary>
  void OnBecameInvisible() {

    if(!beenChecked) {
      beenChecked = true ;
      CheckPosition();
    }
  }

  /// <summary>
  /// If the player is outside the viewport, it gets teleported to the opposite side.
  /// </summary>
  void CheckPosition() {
    Vector3 newPos = transform.position;
    // Same mirror-through-origin wrap as the balls. Example: x -5 becomes 5.
    if (pos.x > 1f || pos.x < 0f ) {
      newPos.x = -newPos.x;
    }
    if (pos.y > 1f || pos.y < 0f) {
      newPos.y = -newPos.y;
    }
    transform.position = newPos;
  }

  /// <summary>
  /// Chooses a random color from the three, based on the last chosen.
  /// </summary>
  /// <returns>The color.</returns>
  Colors RandomColor() {
    // lastC is shared by goal picks and ball colors, so each pick depends on whichever came last.
    int rand = Random.Range (1, 4);
    switch (rand) {
    case 1:
      if (lastC == Colors.none)
      {
        // Random.Range(1, 3) yields 1 or 2, an even split.
        int rand2 = Random.Range (1, 3);
        if (rand2 == 1) {
          lastC = Colors.cyan;
          return Colors.cyan;
        }  else {
          lastC = Colors.green;
          return Colors.green;
        } 
      } else {
        lastC = Colors.red;
        return Colors.red;
      }
    case 2:
      // A roll of cyan right after cyan is replaced by red or green at even odds.
      if (lastC == Colors.cyan) {
        int rand2 = Random.Range (1, 3);
        if (rand2 == 1) {
          lastC = Colors.red;
          return Colors.red;
        } else {
          lastC = Colors.green;
          return Colors.green;
        }
      } else {
        lastC = Colors.cyan;
        return Colors.cyan;
      }
    case 3:
      // A roll of green right after green is replaced by cyan or red at even odds.
      if (lastC == Colors.green) {
        int rand2 = Random.Range (1, 3);
        if (rand2 == 1) {
          lastC = Colors.cyan;
          return Colors.cyan;
        } else {
          lastC = Colors.red;
          return Colors.red;
        }
      } else {
        lastC = Colors.green;
        return Colors.green;
      }
    default:
      return Colors.none;
    }
  }

  public void ChangePlayerColor()
  {
    goalColor = RandomColor ();
    SetColor.ChangeColor (indicator.renderer, goalColor);
  }

  void ShootSFX()
  {
    audio.clip = sounds [0];
    audio.Play ();
  }

  void ScoreSFX()
  {
    audio.clip = sounds [1];
    audio.Play ();
  }

  void RandomMaterial()
  {
    // Yields 1 to 4, so each of the four materials is equally likely.
    int rand = Random.Range (1, 5);
    switch (rand)
    {
      case 1:
      {
        renderer.material = m1;
      }
      break;

      case 2:
      {
        renderer.material = m2;
      }
      break;

      case 3:
      {
        renderer.material = m3;
      }
      break;

      case 4:
      {
        renderer.material = m4;
      }
      break;
    }
  }

  bool PowerUpRandom()
  {
    // Yields 1 to 3 and only 2 counts, giving a one-in-three chance.
    int rand = Random.Range (1, 4);
    if (rand == 2)
      return true;
    else
      return false;
  }

  public void StopShooting()
  {
    StopAllCoroutines ();
  }

  /// <summary>
  /// Calling this while the loop still runs starts a second, parallel loop.
  /// </summary>
  public void ShootAgain() {
    StartCoroutine (StartShooting (0));
  }
}
