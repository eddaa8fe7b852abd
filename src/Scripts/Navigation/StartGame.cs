/*
 * Menu label that starts the game: its colour eases through three colours in a loop, and clicking
 * it resets game settings and loads the Game scene. The object's name chooses the colour order and
 * whether modeLevel is 1 or 0.
 */
using UnityEngine;
using System.Collections;

public class StartGame : MonoBehaviour {

    private UILabel label;

	void Start ()
    {
        label = GetComponent<UILabel>();
        if (gameObject.name == "Impossible Mode")
        {
            firstColor = Color.red;
            secondColor = Color.green;
            thirdColor = Color.cyan;
        }
        else
        {
            firstColor = Color.cyan;
            secondColor = Color.red;
            thirdColor = Color.green;
        }

        // LerpColor advances colorNumber once a second from 1 to 3, returns it to 1, then restarts
        // itself.
        StartCoroutine(LerpColor(1f));
	}
	
    void OnClick()
    {
        // Every mode starts on easy with cannon ball speed 1 and shoot time 5; only modeLevel
        // depends on the name.
        GameManager.difficulty = Difficulty.easy;
        GameManager.cannonBallSpeed = 1;
        GameManager.shootTime = 5;
        EventManager.EnableZeroScore();
        EventManager.EnableStartTheGame();
        if (gameObject.name == "Impossible Mode")
        {
            GameManager.modeLevel = 1;
        }
        else
        {
            GameManager.modeLevel = 0;
        }
        Application.LoadLevel("Game");
    }

    private int colorNumber = 1;
    private Color firstColor, secondColor, thirdColor;
	void Update () 
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        if (colorNumber == 1)
        {
            // Each frame moves deltaTime*3 of the remaining way, about 5% at 60 fps, so the colour
            // nears but does not reach the target within its second.
            label.color = Color.Lerp(label.color, firstColor, Time.deltaTime * 3);
        }        
        if (colorNumber == 2)
        {
            label.color = Color.Lerp(label.color, secondColor, Time.deltaTime * 3);
        }       
        if (colorNumber == 3)
        {
            label.color = Color.Lerp(label.color, thirdColor, Time.deltaTime * 3);
        }
	}

    IEnumerator LerpColor(float t)
    {
        yield return new WaitForSeconds(t);
        colorNumber++;

        yield return new WaitForSeconds(t);
        colorNumber++;

        yield return new WaitForSeconds(t);
        colorNumber = 1;
        StartCoroutine(LerpColor(1));
    }
}
