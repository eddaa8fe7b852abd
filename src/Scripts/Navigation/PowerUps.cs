/*
 * Picks a random power-up when spawned, applies its effect to shared static game state on
 * Activate, and undoes that effect when a delayed coroutine calls Deactivate. Awake finds the
 * timer and the power-up sprite holder, then chooses the power. Activate sets static values on
 * GameManager or Player, starts HideDelay and the countdown timer with the same duration, plays a
 * sound and shows the sprite. Deactivate clears GameManager.hasPowerUp, blanks the sprite,
 * restores the changed value to its default and destroys this object.
 */
using UnityEngine;
using System.Collections;

public enum PowerUp
{
    X2,
    X5,
    UpsideDown,
    LightLies,
    Slow,
    Speed,
    SuperCollector,
    CannonMute,
    Destruction
}

public class PowerUps : MonoBehaviour {

    /// <summary>
    /// Awake overwrites this with the UI2DSprite on the object tagged PowerUp, so an Inspector
    /// assignment does not survive.
    /// </summary>
    public UI2DSprite sprite;
    public PowerUp power;

    private PowerUpSprites spriteScript;
    private TimerScript timerScript;

    /// <summary>
    /// Waits the given seconds, then undoes the effect and destroys this object.
    /// </summary>
    IEnumerator HideDelay(float time)
    {
        yield return new WaitForSeconds(time);
        Deactivate();
    }

    void Awake()
    {
        timerScript = GameObject.Find("Timer").GetComponent<TimerScript>();
        spriteScript = GameObject.FindGameObjectWithTag("PowerUp").GetComponent<PowerUpSprites>();
        sprite = GameObject.FindGameObjectWithTag("PowerUp").GetComponent<UI2DSprite>();
        // The power is fixed at spawn, so Activate and Deactivate both act on the same choice.
        RandomPowerUp();
    }

    public void Activate()
    {
        GameObject.Find("PowerUpHint").GetComponent<PowerUpHint>().SetText(power);
        switch(power)
        {
            case PowerUp.X2:
                GameManager.multiplier = 2;
                StartCoroutine(HideDelay(15f));
                timerScript.Activate(15f);
                break;
            case PowerUp.X5:
                GameManager.multiplier = 5;
                StartCoroutine(HideDelay(10f));
                timerScript.Activate(10f);
                break;
            case PowerUp.UpsideDown:
                // Sets the shared control sign to -1, and Deactivate puts it back to 1.
                Player.invertControls = -1;
                StartCoroutine(HideDelay(10f));
                timerScript.Activate(10f);
                break;
            case PowerUp.LightLies:
                GameManager.lightLies = true;
                StartCoroutine(HideDelay(20f));
                timerScript.Activate(20f);
                break;
            case PowerUp.Slow:
                // Slow and Speed share GameManager.slowSpeed (0.2 and 4), and Deactivate resets
                // both to 1.
                GameManager.slowSpeed = 0.2f;
                StartCoroutine(HideDelay(10f));
                timerScript.Activate(10f);
                break;
            case PowerUp.Speed:
                GameManager.slowSpeed = 4f;
                StartCoroutine(HideDelay(10f));
                timerScript.Activate(10f);
                break;
            case PowerUp.SuperCollector:
                GameManager.superCollector = true;    
                // The indicator light turns white, and on expiry Deactivate calls
                // EventManager.EnableChangeColor.
                GameObject.Find("IndicatorLight").renderer.material.color = Color.white;
                StartCoroutine(HideDelay(5f));
                timerScript.Activate(5f);
                break;
            case PowerUp.CannonMute:
                GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().StopShooting();
                StartCoroutine(HideDelay(10f));
                timerScript.Activate(10f);
                break;
            case PowerUp.Destruction:
                // Destructs every current object tagged CannonBall; no timer is started, and
                // cleanup follows a zero-second wait.
                GameObject[] list = GameObject.FindGameObjectsWithTag("CannonBall");
                for (int i = 0; i < list.Length; i++)
                {
                    list[i].GetComponent<CannonBall>().Destruct();
                }
                StartCoroutine(HideDelay(0.0f));
                break;
        }
        GameObject.Find("PowerUpSounds").GetComponent<PowerUpSounds>().PlaySFX(power);
        spriteScript.SetSprite(power);
    }

    public void Deactivate()
    {
        // The flag is cleared whichever power ran.
        GameManager.hasPowerUp = false;
        sprite.sprite2D = null;
        // Destruction changes no lasting state, so it has no case here.
        switch (power)
        {
            case PowerUp.X2:
                GameManager.multiplier = 1;
                break;
            case PowerUp.X5:
                GameManager.multiplier = 1;
                break;
            case PowerUp.UpsideDown:
                Player.invertControls = 1;
                break;
            case PowerUp.LightLies:
                GameManager.lightLies = false;
                break;
            case PowerUp.Slow:
                GameManager.slowSpeed = 1f;
                break;
            case PowerUp.Speed:
                GameManager.slowSpeed = 1f;
                break;
            case PowerUp.SuperCollector:
                GameManager.superCollector = false;
                EventManager.EnableChangeColor();
                break;
            case PowerUp.CannonMute:
                GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().ShootAgain();
                break;
        }
        // Destroying the object also stops any coroutine this component started.
        Destroy(gameObject);
    }

    void RandomPowerUp()
    {
        // Integer Random.Range excludes the upper bound, so rand is 1 to 8 and every value maps to
        // one power; PowerUp.Speed has no case here and is never picked.
        int rand = Random.Range(1, 9);
        switch (rand)
        {
            case 1:
                power = PowerUp.X2;
                break;
            case 2:
                power = PowerUp.X5;
                break;
            case 3:
                power = PowerUp.UpsideDown;
                break;
            case 4:
                power = PowerUp.LightLies;
                break;
            case 5:
                power = PowerUp.Slow;
                break;
            case 6:
                power = PowerUp.SuperCollector;
                break;
            case 7:
                power = PowerUp.CannonMute;
                break;
            case 8:
                power = PowerUp.Destruction;
                break;
        }
    }
}
