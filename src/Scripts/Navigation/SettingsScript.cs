/*
 * Drives the settings menu's sound and music buttons. Awake finds the three audio sources by
 * object name, and Update sets each button's sprite every frame from whether those sources are
 * enabled. ToggleSound and ToggleMusic flip the sources and a status flag, and SettingsAction
 * shows or hides both buttons with animator triggers and colliders.
 */
using UnityEngine;
using System.Collections;

public class SettingsScript : MonoBehaviour {
	public Sprite musicOn;
	public Sprite musicOff;
	public Sprite soundOn;
	public Sprite soundOff;

	/// <summary>
	/// These flags start true and follow only toggles made here, not changes made elsewhere to the
	/// sources.
	/// </summary>
	private bool soundStatus = true;
	private bool musicStatus = true;
	
	private bool visible = false;
	/// <summary>
	/// Set false on each show or hide, and set back to true by Delay one second later.
	/// </summary>
	private bool canPress = false;

	public GameObject sound;
	public GameObject music;
	public AudioSource musicSource;
	public AudioSource soundSource1;
	public AudioSource soundSource2;
	
	private void Awake()
	{
        soundSource1 = GameObject.Find("GameManager").GetComponent<AudioSource>();
        soundSource2 = GameObject.Find("PowerUpSounds").GetComponent<AudioSource>();
        musicSource = GameObject.Find("MusicSound").GetComponent<AudioSource>();
	}
	
	public void Update()
	{
		// Sound shows as on if either effect source is enabled, so this sprite can replace the one
		// ToggleSound set.
		if (soundSource1.enabled || soundSource2.enabled)
		{
			sound.GetComponent<UI2DSprite>().sprite2D = soundOn;
		}
		else
		{
			sound.GetComponent<UI2DSprite>().sprite2D = soundOff;	
		}
		
		if (musicSource.enabled)
		{
			music.GetComponent<UI2DSprite>().sprite2D = musicOn;
		}
		else
		{
			music.GetComponent<UI2DSprite>().sprite2D = musicOff;
		}
	}
	
	public void ToggleSound()
	{
		if (soundStatus)
		{
			sound.GetComponent<UI2DSprite>().sprite2D = soundOff;
			soundStatus = false;
            soundSource1.enabled = false;
            soundSource2.enabled = false;
		}
		else
		{
			sound.GetComponent<UI2DSprite>().sprite2D = soundOn;
			soundStatus = true;
            soundSource1.enabled = true;
            soundSource2.enabled = true;
		}
	}
	
	public void ToggleMusic()
	{
		if (musicStatus)
		{
			music.GetComponent<UI2DSprite>().sprite2D = musicOff;
			musicStatus = false;
			musicSource.enabled = false;
			musicSource.Pause();
		}
		else
		{
			music.GetComponent<UI2DSprite>().sprite2D = musicOn;
			musicStatus = true;
			musicSource.enabled = true;
			musicSource.Play();
		}
	}
	
	public void SettingsAction()
	{
		if (!visible)
		{
			music.GetComponent<Animator>().SetTrigger("Show");
			sound.GetComponent<Animator>().SetTrigger("Show");
			// Colliders are enabled with the show animation and disabled with the hide one, so
			// hidden buttons take no clicks.
			sound.GetComponent<BoxCollider>().enabled = true;
			music.GetComponent<BoxCollider>().enabled = true;
			visible = true;
			canPress = false;
			StartCoroutine(Delay(1.0f));
		}
		else
		{
			music.GetComponent<Animator>().SetTrigger("Hide");
			sound.GetComponent<Animator>().SetTrigger("Hide");
			music.GetComponent<BoxCollider>().enabled = false;
			sound.GetComponent<BoxCollider>().enabled = false;
			visible = false;
			canPress = false;
			StartCoroutine(Delay(1.0f));
			
		}
	}

    IEnumerator Delay(float time)
    {
        yield return new WaitForSeconds(time);
        canPress = true;
    }
}
