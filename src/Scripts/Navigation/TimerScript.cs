/*
 * Countdown shown on a label: Activate sets the time and shows the label, each physics step
 * subtracts elapsed time, and at zero the label is hidden once.
 */
using UnityEngine;

public class TimerScript : MonoBehaviour {

    public UILabel label;

    private float start, end, timer;
    private bool onGoing = false;

    void FixedUpdate()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
        }
        else
        {
            timer = 0;
            if (onGoing)
            {
                onGoing = false;
                end = Time.time;
                label.enabled = false;
            }
        }
    }

    void Update()
    {
        // Shown with one decimal, so 9.96 displays as 10.0.
        label.text = timer.ToString("F1");
    }

    public void Activate(float time)
    {
        start = Time.time;
        timer = time;
        label.enabled = true;
        onGoing = true;
    }

}
