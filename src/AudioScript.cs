/*
 * Adds a looping engine clip on wake, muted when Meniu_all.sound is true, and exposes its pitch.
 * The brake, air-time bonus and level-complete clips are loaded on each call and played as
 * one-shots through that same source.
 */
using UnityEngine;

public class AudioScript : MonoBehaviour
{
	private AudioSource engine;

	void Awake()
	{
		engine = gameObject.AddComponent("AudioSource") as AudioSource;
		engine.clip = Resources.Load("Sounds/Engine") as AudioClip;
		engine.loop = true;
		engine.mute = Meniu_all.sound;
		engine.Play();
	}

	public float GetEnginePitch()
	{
		return engine.pitch;
	}

	public void SetEnginePitch(float pitch)
	{
		engine.pitch = pitch;
	}

	public void PlayBrake()
	{
		Play("Sounds/Brake");
	}

	public void PlayAirTimeBonus()
	{
		Play("Sounds/Air Time Bonus");
	}

	public void PlayLevelComplete()
	{
		Play("Sounds/Level Complete");
	}

	private void Play(string clip)
	{
		engine.PlayOneShot(Resources.Load(clip) as AudioClip);
	}
}
