/*
 * Uses the dark skybox material when GameManager.modeLevel is 1 and the normal one for any other
 * value.
 */
using UnityEngine;

public class SkyBoxEditor : MonoBehaviour {

    public Material normal;
    public Material dark;
    void Awake()
    {
        if (GameManager.modeLevel == 1)
        {
            GetComponent<Skybox>().material = dark;
        }
        else
        {
            GetComponent<Skybox>().material = normal;
        }
    }
}
