/*
 * Dims a light and, at night only, spins it by random fixed amounts each physics step.
 */
using UnityEngine;

public class RotateLight : MonoBehaviour {

    public float rand1, rand2, rand3;

	void Start () 
    {
        if (DayNight.currentTime == DayTime.night)
        {
            GetComponent<Light>().intensity = .3f;

            // Each rate is -3 to 4 degrees scaled by the first frame's deltaTime times 10, then
            // kept fixed.
            rand1 = Random.Range(-3f, 4f) * Time.deltaTime * 10;
            rand2 = Random.Range(-3f, 4f) * Time.deltaTime * 10;
            rand3 = Random.Range(-3f, 4f) * Time.deltaTime * 10;
        }
        else
        {
            rand1 = 0f;
            rand2 = 0f;
            rand3 = 0f;
            GetComponent<Light>().intensity = .4f;
        }     
	}

    void FixedUpdate()
    {
        transform.Rotate(rand1, rand2, rand3);
    }
}
