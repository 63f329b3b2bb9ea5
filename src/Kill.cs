/*
 * Kill_car ends the game and counts kills, adding a Rate object with RateGameScript from the third
 * kill on unless the rated pref is 1. CarR clears the shared airborne, air-time and flip state and
 * flags CarScript to restart.
 */
using UnityEngine;

public class Kill : MonoBehaviour
{
	public void Kill_car()
	{
		HUD_car.end_game = true;
		Staticinfo.nrKills++;
		if (Staticinfo.nrKills >= 3 && PlayerPrefs.GetInt("rated") != 1)
		{
			GameObject rate = new GameObject("Rate");
			rate.AddComponent("AudioSource");
			rate.AddComponent("RateGameScript");
		}
	}

	public void CarR()
	{
		DataStatic.isonair = false;
		DataStatic.onAirFL = DataStatic.onAirFR = DataStatic.onAirBL = DataStatic.onAirBR = false;
		DataStatic.totalairtime = 0;
		DataStatic.flip = 0;
		CarScript.restarted = true;
	}
}
