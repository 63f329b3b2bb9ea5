/*
 * Shows a rate prompt. Start hides the car HUD through the shared HUD_car.disableGui flag and
 * loads the panel art and tap sound, and OnGUI then draws the panel and two buttons every frame.
 * Either button plays the tap, restores the HUD and destroys this object. The rate button also
 * saves "rated"=1 and opens the store page, while the other button resets Staticinfo.nrKills.
 */
using UnityEngine;

public class RateGameScript : MonoBehaviour {
	
	private Texture2D rateTexture;
	public GUIStyle rate;
	public GUIStyle noRate;
	public float xx;
	public float yy;
	
	private AudioClip tap;
    private AudioSource _as;
	
	/// <summary>
	/// Initializare.
	/// </summary>
	void Start () {
		rateTexture=Resources.Load ("Grafica/Hud/game_over/having fun") as Texture2D;
		HUD_car.disableGui=true;
        audio.mute = Meniu_all.sound;

        // Start needs a scene object named "SFX" that has an AudioSource, because both buttons
        // play the tap through it.
        _as = GameObject.Find("SFX").GetComponent("AudioSource") as AudioSource;

        tap = Resources.Load("Sounds/Button Tap") as AudioClip;
	}
	
	void OnGUI () {
		GUI.depth=0;
		GUI.DrawTexture(new Rect(Screen.width*0.2f,Screen.height*0.2f,Screen.width*0.6f,Screen.height*0.6f), rateTexture);
		if (GUI.Button (new Rect (Screen.width*0.25f,Screen.height*0.65f,Screen.width*0.2f,Screen.height*0.1f), "",rate)){	
            _as.PlayOneShot(tap);
			PlayerPrefs.SetInt("rated", 1);
			HUD_car.disableGui=false;
			Application.OpenURL("market://details?id=com.example.racinggame");
			Destroy(this.gameObject);
			
		}
		if (GUI.Button (new Rect (Screen.width*0.55f,Screen.height*0.65f,Screen.width*0.2f,Screen.height*0.1f), "",noRate)){	
            _as.PlayOneShot(tap);
			HUD_car.disableGui=false;
			Staticinfo.nrKills=0;
			Destroy(this.gameObject);
		}
	}
}
