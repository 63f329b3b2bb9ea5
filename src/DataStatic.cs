/*
 * Turns four static wheel airborne flags, set outside this class, into air-time tracking and coin
 * rewards. While all four are true, Update sets isonair, which CarScript3D reads for flip
 * counting, and it records the start time once. When any wheel lands, it stores totalairtime.
 * Air-time coins are paid only while flip equals 3; flip values 1 and 2 each pay a fixed 200 flip
 * bonus.
 */
using UnityEngine;

public class DataStatic : MonoBehaviour {
	public static bool onAirFL;
	public static bool onAirFR;
	public static bool onAirBL;
	public static bool onAirBR;
    public static bool onAir;
	public static bool isonair;
	private float timestart;
	public static float totalairtime;
	private bool once;
	public static int coin_Hit;
	public static int flip;
	public static bool end_game;
	public static int Car_number;					//numarul masinii
	
	public GameObject[] Car;
	public static GameObject CarX;					//refer la masina X camera
	public Material Munte_Camera;
	private float offsetMunte;


	
	public static WheelCollider WC_1;				//gaseste wheel colider-ul
	public static WheelCollider WC_2;
	public static WheelCollider WC_3;
	public static WheelCollider WC_4;

	private JointSpring suspension;						//salvez suspensie

	private float stat_time;
	private float end_time;
	private float value_pos;

	public WheelCollider[] WC;


	// Use this for initialization
	void Start () {
		suspension.damper = 500;
		suspension.spring = 10000;

		// Coins earned this run start from zero; Meniu_all.coins keeps the running total.
		coin_Hit = 0;

		
	}
	
	// Update is called once per frame
	void Update () {

	//--------
	if(onAirFL && onAirFR && onAirBL && onAirBR){
			isonair = true;
			Wheel_All.playDropped = true;
			// once keeps timestart at the first fully airborne frame; it is cleared on landing.
			if(!once){
				timestart = Time.time;
				once = true;
			}

		}

		if( !onAirFL || !onAirFR || !onAirBL || !onAirBR){
			if(isonair){
				totalairtime = Time.time - timestart;
				isonair = false;
				once = false;
			}
		}
					
		// Air time of 1 second or less is cleared without a reward.
		if( totalairtime != 0 && flip == 3){
			if( totalairtime > 1){
				ShowMessage(totalairtime);
			}
			totalairtime = 0;
			flip = 0;
		}

		if(flip == 1){
			ShowFlipMessage(" Backflip ");
		}
		if(flip == 2){
			ShowFlipMessage(" Flip ");
		}
	}

	string text;
	/// <summary>
	/// Pays 200 above 3 s, 100 above 2 s, and 50 otherwise; 2.5 s earns +100.
	/// </summary>
	public void ShowMessage(float txt){
		HUD_car.audios.PlayAirTimeBonus();
		if(txt > 3){
			text ="+ 200";
			coin_Hit += 200;
			Meniu_all.coins += 200;
		}else if(txt > 2){
			text ="+ 100";
			coin_Hit += 100;
			Meniu_all.coins += 100;
		}else{
			text ="+ 50";
			coin_Hit += 50;
			Meniu_all.coins += 50;
		}
		Object prefab = Resources.Load("Prefabs/floatingText");
		GameObject floatingText = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
		floatingText.SendMessage("Display", text);
		flip = 0;
	}

	/// <summary>
	/// Resets flip to 0, so each flip value set from outside pays only once.
	/// </summary>
	public void ShowFlipMessage(string textinfo){
		HUD_car.audios.PlayAirTimeBonus();
		coin_Hit += 200;
		Meniu_all.coins += 200;
		Object prefab = Resources.Load("Prefabs/floatingText");
		GameObject floatingText = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
		floatingText.SendMessage("Display", textinfo);
		flip = 0;
	}
}
