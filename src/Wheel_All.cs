/*
 * Each physics step stores in DataStatic which of the four wheel colliders are off the ground.
 * While playDropped is set, the landing clip plays as soon as any wheel touches down, and the flag
 * is cleared.
 */
using UnityEngine;

public class Wheel_All : MonoBehaviour
{
	public static bool playDropped;
	private AudioClip landing;

	void Start()
	{
		landing = Resources.Load("Sounds/Landing") as AudioClip;
		audio.mute = Meniu_all.sound;
	}

	void FixedUpdate()
	{
		DataStatic.onAirFL = !DataStatic.WC_1.isGrounded;
		DataStatic.onAirFR = !DataStatic.WC_2.isGrounded;
		DataStatic.onAirBL = !DataStatic.WC_3.isGrounded;
		DataStatic.onAirBR = !DataStatic.WC_4.isGrounded;

		if (playDropped && !(DataStatic.onAirFL && DataStatic.onAirFR && DataStatic.onAirBL && DataStatic.onAirBR))
		{
			audio.PlayOneShot(landing);
			playDropped = false;
		}
	}
}
