using UnityEngine;

/// <summary>
/// Script that controls the ball's movement in the menu.
/// </summary>

public class CannonBallMenu : MonoBehaviour {

  private bool beenChecked;
  private Vector3 pos;
  Colors theColor;

  /// <summary>
  /// Generate some color at the start.
  /// </summary>
  void Start ()
  {
    // Random heading anywhere in -360 to 360 degrees around z.
    transform.Rotate (0, 0, Random.Range (-360f, 360f));
    theColor = RandomColor ();
    SetColor.ChangeColor (renderer, theColor);
  }
	
  /// <summary>
  /// Move the ball towards the goal.
  /// </summary>
  void FixedUpdate()
	{
    // Moves at 2 units per second in the Menu scene and 0.5 elsewhere.
    if (Application.loadedLevelName == "Menu") 
    {
      transform.position += transform.up * Time.deltaTime * 2;
    }
    else
    {
      transform.position += transform.up * Time.deltaTime / 2;
    }
	}

  /// <summary>
  /// Initialise the position.
  /// </summary>
  void Update ()
  {
    pos = Camera.main.WorldToViewportPoint (transform.position);
  }

  /// <summary>
  /// Method called when the GO is seen by the main camera.
  /// </summary>
  void OnBecameVisible() {
    beenChecked = false ;
  }

  /// <summary>
  /// Method called when the GO is not seen by the main camera.
  /// </summary>
  void OnBecameInvisible() {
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
    // Same mirror-through-origin wrap as the game balls. Example: y -4 becomes 4.
    if (pos.x > 1f || pos.x < 0f ) {
      newPos.x = -newPos.x;
    }
    if (pos.y > 1f || pos.y < 0f) {
      newPos.y = -newPos.y;
    }
    transform.position = newPos;
  }

  /// <summary>
  /// Generate random color.
  /// </summary>
  /// <returns>Color.</returns>
  Colors RandomColor() {
    // Integer Random.Range excludes the upper bound, so rand is 1, 2 or 3 and the default branch
    // is never taken.
    int rand = Random.Range (1, 4);
    switch (rand) {
    case 1:
        return Colors.red;
    case 2:
        return Colors.cyan;
    case 3:
        return Colors.green;
    default:
        return Colors.none;
    }
  }
}
