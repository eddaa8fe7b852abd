using UnityEngine;
using System.Collections;

/// <summary>
/// Script that controls any cannon ball.
/// </summary>
/// 
public class CannonBall : MonoBehaviour {
  /// <summary>
  /// Makes CheckPosition run only once per trip off screen. OnBecameVisible clears it.
  /// </summary>
  private bool beenChecked;
  private Vector3 pos;
  public float speed;
  Colors theColor;
  public bool powerUp;
  public bool seen;

  public GameObject destructObject;

  /// <summary>
  /// Timer that checks if the cannon ball is off the screen after three seconds.
  /// </summary>
  /// <returns>Wait for 3 seconds</returns>
  IEnumerator OutsideTheBox() {
    yield return new WaitForSeconds(3);
    // Only a ball that was never seen again within three seconds is removed. Clearing hasPowerUp
    // for a power-up ball lets the player spawn another one.
    if (seen == false) {
      if (powerUp == true) {
        print ("off");
        GameManager.hasPowerUp = false;
      }
      
      StopAllCoroutines ();
      Destroy(gameObject);
    }
  }

  /// <summary>
  /// Initialise the timer.
  /// </summary>
  void Start ()
  {
    // The timer checks visibility only once, three seconds after spawn.
    StartCoroutine (OutsideTheBox ());

    // Power-up balls keep the white the spawner gave them. theColor must already be set through
    // SetTheColor, which the spawner calls before this Start runs.
    if (powerUp == true)
      gameObject.AddComponent<PowerUps> ();
    else
      SetColor.ChangeColor (renderer, theColor);

    // Overwrites any inspector value with the current global speed.
    speed = GameManager.cannonBallSpeed;

    // Requires a LightEffect on a child. Mode 1 turns its glow off.
    if (GameManager.modeLevel == 1)
      transform.GetComponentInChildren<LightEffect> ().enabled = false;
    else
      transform.GetComponentInChildren<LightEffect> ().enabled = true;
    
  }
	
  /// <summary>
  /// Move the ball towards the goal.
  /// </summary>
  void FixedUpdate()
	{
    transform.position += transform.up * Time.deltaTime * speed;
	}

  /// <summary>
  /// Initialise the position.
  /// </summary>
  void Update ()
  {
    // Cached every frame for CheckPosition. A component outside 0 to 1 means that axis is off
    // screen.
    pos = Camera.main.WorldToViewportPoint (transform.position);
  }

  /// <summary>
  /// Method called when the GO is seen by the main camera.
  /// </summary>
  void OnBecameVisible() {
    seen = true;
    beenChecked = false;
  }

  /// <summary>
  /// Method called when the GO is not seen by the main camera.
  /// </summary>
  void OnBecameInvisible() {
    seen = false;
    if(!beenChecked) {
      beenChecked = true ;
      CheckPosition();
    }
  }

  /// <summary>
  /// Check where is the ball, if it's outside the screen, change it's position.
  /// </summary>
  void CheckPosition() {
    Vector3 newPos = transform.position;
    // Wraps by mirroring through the world origin, so it lands on the opposite edge only if the
    // view is centred there. Example: x 6 becomes -6.
    if (pos.x > 1f || pos.x < 0f ) {
      newPos.x = -newPos.x;
    }
    if (pos.y > 1f || pos.y < 0f) {
      newPos.y = -newPos.y;
    }
    transform.position = newPos;
  }

  /// <summary>
  /// On trigger enter, peform actions.
  /// </summary>
  /// <param name="other">Other collider.</param>
  void OnTriggerEnter(Collider other)
  {
    if(powerUp == false)
    {
      // Every branch destroys the ball after the player touches it, so a ball is scored or lost at
      // most once.
      if(other.tag == "Player")
      {
        if(GameManager.superCollector == true)
        {
          EventManager.EnableIncreaseScore ();
          StopAllCoroutines();
          Destroy (gameObject);
        }
        else if(GameManager.lightLies == true)
        {
          // Inverted rule: a mismatched color scores and a match loses.
          if(Player.goalColor != theColor)
          {
            EventManager.EnableIncreaseScore ();
            EventManager.EnableChangeColor ();
          }
          else
          {
            EventManager.EnableLost ();
          }
          StopAllCoroutines();
          Destroy (gameObject);
        }
        else
        {
          if (Player.goalColor == theColor)
          {
            EventManager.EnableIncreaseScore ();
            EventManager.EnableChangeColor ();
          }
          else
          {
            EventManager.EnableLost ();
          }
          StopAllCoroutines();
          Destroy (gameObject);
        }
      }
    }
    else
    {
      // A power-up ball is hidden and its collider disabled, not destroyed, so its PowerUps
      // component stays alive. StopAllCoroutines stops only this component's off-screen timer.
      if (other.tag == "Player") 
      {
        GameManager.hasPowerUp = true;
        transform.GetComponent<PowerUps> ().Activate ();
        transform.GetComponent<MeshRenderer> ().enabled = false;
        transform.GetComponent<SphereCollider> ().enabled = false;
        StopAllCoroutines ();
      }
    }
  }

  /// <summary>
  /// Sets the color of the cannon ball.
  /// </summary>
  /// <param name="color">Color.</param>
  public void SetTheColor(Colors color)
  {
    theColor = color;
  }

  /// <summary>
  /// Destruct the cannon ball by disabling the collider and mesh renderer. Spawn a particle system and destroy the cannon ball.
  /// </summary>
  public void Destruct () {
    // Requires a Light on a child. The object lives two more seconds after being hidden.
    GetComponent<SphereCollider>().enabled = false;
    GetComponent<MeshRenderer>().enabled = false;
    GetComponentInChildren<Light>().enabled = false;
    Instantiate(destructObject, transform.position, Quaternion.identity);
    Destroy(gameObject, 2);
  }
}
