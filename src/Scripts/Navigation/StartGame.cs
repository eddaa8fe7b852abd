using UnityEngine;
using System.Collections;

public class StartGame : MonoBehaviour {

    private UILabel label;

	void Start ()
    {
        label = GetComponent<UILabel>();
        if (gameObject.name == "Impossible Mode")
        {
            cyan = Color.red;
            red = Color.green;
            green = Color.cyan;
        }
        else
        {
            cyan = Color.cyan;
            red = Color.red;
            green = Color.green;
        }

        StartCoroutine(LerpColor(1f));
	}
	
    void OnClick()
    {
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

    private int x = 1;
    private Color cyan, red, green;
	void Update () 
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        if (x == 1)
        {
            label.color = Color.Lerp(label.color, cyan, Time.deltaTime * 3);
        }        
        if (x == 2)
        {
            label.color = Color.Lerp(label.color, red, Time.deltaTime * 3);
        }       
        if (x == 3)
        {
            label.color = Color.Lerp(label.color, green, Time.deltaTime * 3);
        }
	}

    IEnumerator LerpColor(float t)
    {
        yield return new WaitForSeconds(t);
        x++;

        yield return new WaitForSeconds(t);
        x++;

        yield return new WaitForSeconds(t);
        x = 1;
        StartCoroutine(LerpColor(1));
    }
}
