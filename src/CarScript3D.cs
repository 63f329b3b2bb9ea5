/*
 * Drives a touch-controlled car once per physics step and scores mid-air flips. FixedUpdate calls
 * ControlCar to turn touches and tilt into move and force, applies pitching forces, and derives
 * EngineRPM from the rear wheels and CurrentGear. It then lets ShiftGears adjust the gear and
 * ramps virtualaxis into motor or brake torque on all four wheels. While DataStatic.isonair is
 * set, pitch change builds up in flipRotation. OnCollisionExit adds to it, and OnCollisionEnter
 * scores and clears it. Touching an object named "Finish" stores the elapsed time in
 * Stats.CurrentTime.
 */
using UnityEngine;

public class CarScript3D : MonoBehaviour {
	/// <summary>
	/// Each fixed step sets motor and brake torque on all four colliders; the rear pair's rpm also
	/// feeds EngineRPM and ShiftGears.
	/// </summary>
	public WheelCollider FrontLeftWheel;				//wheel collider
	public WheelCollider FrontRightWheel;			// ""
	public WheelCollider BackLeftWheel;				// ""
	public WheelCollider BackRightWheel;			// ""


	/// <summary>
	/// Points where the tilt forces are applied, so unequal up and down pushes pitch the body.
	/// </summary>
	public GameObject forcePointFront;
	public GameObject forcePointBack;
	/// <summary>
	/// Rewritten by ControlCar every step from the accelerometer: 1, -1, or 0 inside the dead zone.
	/// </summary>
	public int force; // 1 sau -1 flip si spate
	/// <summary>
	/// Rewritten by ControlCar every step from touches: -1 for the left half, 1 for the right half,
	/// 0 with no touch in a zone.
	/// </summary>
	public int move; //1 sau -1 acceleratie si inapoi

	float EngineRPM;								//float engine.rpm

	public float[] GearRatio = new float[7];		//0-6 gears


	//----------Masinile-----------
	public float slip1;
	public float slip2;
	//-----------------
	public float coin;
	/// <summary>
	/// Throttle ramp moved 0.06 per fixed step toward the touched side; from 0 it passes 0.90 after
	/// 15 steps and stops near 0.96 on the 16th.
	/// </summary>
	public float virtualaxis;
	//----------
	public int CurrentGear;										//1-6 + reverse 0




	public float EngineTorque = 600.0f;							//araba turbinati
	public float MaxEngineRPM = 1000.0f;						//max revolutii
	public float MinEngineRPM = 200.0f;							//min revolutii

	//-------Buton---------
	public int movement;

	/// <summary>
	/// Three times this value is cut from the top of the screen, so touches in that band never set
	/// move.
	/// </summary>
	public float screenh;
	public float screenw;
	/// <summary>
	/// X position from the previous fixed step, compared against the current one to set movement.
	/// </summary>
	public float posx;
	/// <summary>
	/// Scales the 0.5 accelerometer threshold in ControlCar; Start sets it to 1.
	/// </summary>
	public float TiltSenz;
	private float lastFrameRotation;
	private float lastRotation;
	/// <summary>
	/// Degrees of pitch summed while airborne; its absolute value picks the flip grade on landing.
	/// </summary>
	private float flipRotation;
	private float currentRotation;
	private double timp;

	
	//-----------------

	public GameObject centerOfMass;								//position center

	private float speed;
	public static bool isTruck;
	public static bool isBuggy;
	public static bool isMitsubishi;
	public static bool isKamaz;
	public float mass_center = 0.025f;
	/// <summary>
	/// Brake torque per unit of throttle when the throttle opposes the x velocity; Kamaz-named cars
	/// use 10.
	/// </summary>
	private int backSpeed = 100;

	private void Awake() {
		virtualaxis = 0;
		
	}

	void Start () {
		TiltSenz = 1;
		posx = transform.position.x;
		coin = 0;
		// Uses the marker's local position, so the marker must be a direct child for the offset to
		// match.
		rigidbody.centerOfMass = centerOfMass.transform.localPosition;
		// Start time of the run; a Finish contact subtracts it.
		timp = Time.time;

		// These flags are static, so they are shared by every instance, and Start only ever sets
		// them to true.
		if (name.Contains ("Truck")) {
			isTruck = true;
		}
		
		if (name.Contains ("Buggy")) {
			isBuggy = true;
		}

		if (name.Contains("Mitsubishi")) {
			isMitsubishi = true;
		}
		if (name.Contains("Kamaz")) {
			isKamaz = true;
			backSpeed = 10;
		}
	}

	public int total = 0;
	void  FixedUpdate (){

		total++;

		// A dead band of 0.013 units per step separates forward (1), backward (-1) and still (0).
		if (transform.position.x > posx + 0.013) {
			movement = 1;
				} else if (transform.position.x < posx - 0.013) {
						movement = -1;						
				} else {
			movement = 0;					
				}
				
		posx = transform.position.x;


		ControlCar ();

		// Forward tilt pushes the front up by 140 and the back down by 35, raising the nose;
		// backward tilt uses 120 at the back and 35 at the front.
		if (force == 1) {
			rigidbody.AddForceAtPosition (transform.up * 140, forcePointFront.transform.position, ForceMode.Force);
			rigidbody.AddForceAtPosition (-transform.up * 35, forcePointBack.transform.position, ForceMode.Force);
			
		} else if (force == -1) {
			rigidbody.AddForceAtPosition (transform.up * 120, forcePointBack.transform.position, ForceMode.Force);
			rigidbody.AddForceAtPosition (-transform.up * 35, forcePointFront.transform.position, ForceMode.Force);
			
		} 
				
		// Drag grows with speed, for example 0.1 at 12.5 units per second.
		rigidbody.drag = rigidbody.velocity.magnitude/125;

		// Average rear rpm times the gear ratio, capped at MaxEngineRPM. With rpm 300 and 200 and
		// a ratio of 4, the product is 1000, which is not below 1000, so EngineRPM becomes 1000
		// and ShiftGears looks for another gear.
		if((speed = ((BackLeftWheel.rpm + BackRightWheel.rpm)/2.0f) * GearRatio[CurrentGear]) < MaxEngineRPM) {	//50/50 Rear Wheel dirve
						EngineRPM = speed;												//sa nu depaseasca max revolutii
				} else {
						EngineRPM = MaxEngineRPM;
				}
				// Runs after EngineRPM is set, so the chosen gear already changes this step's
				// torque below.
				ShiftGears ();										
				if (move == 0) {
						virtualaxis = 0;
				} else if (move == 1) {
						// Switching direction drops the ramp to 0 before stepping, so it never
						// carries the old sign over.
						if (virtualaxis < 0)
								virtualaxis = 0;
			
						if (virtualaxis < 0.94)
								virtualaxis = virtualaxis + 0.06f;

				} else if (move == -1) {
						if (virtualaxis > 0)
								virtualaxis = 0;
			
						if (virtualaxis > -0.94)
								virtualaxis = virtualaxis - 0.06f;

				}
				if (virtualaxis > 0) {
						// Drives unless the car rolls backward faster than 0.1; in that case it
						// brakes with backSpeed times virtualaxis, for example 100 × 0.96 = 96.
						if (rigidbody.velocity.x >= -0.1) {
				   BackLeftWheel.brakeTorque = 0;
				   BackRightWheel.brakeTorque = 0;
				   FrontLeftWheel.brakeTorque = 0;
				   FrontRightWheel.brakeTorque = 0;
				   
				   // Torque is EngineTorque / ratio × virtualaxis, for example 600 / 3 × 0.5 =
				   // 100. All four wheels get the same value.
				   BackLeftWheel.motorTorque = ((EngineTorque / GearRatio[CurrentGear]) * virtualaxis);
				   BackRightWheel.motorTorque = ((EngineTorque / GearRatio[CurrentGear]) * virtualaxis);
				   FrontLeftWheel.motorTorque = ((EngineTorque / GearRatio[CurrentGear]) * virtualaxis);
				   FrontRightWheel.motorTorque = ((EngineTorque / GearRatio[CurrentGear]) * virtualaxis);
			
		 
						} else if (rigidbody.velocity.x < -0.1) {
				   BackLeftWheel.brakeTorque = backSpeed * virtualaxis;
				   BackRightWheel.brakeTorque = backSpeed * virtualaxis;
				   FrontLeftWheel.brakeTorque = backSpeed * virtualaxis;
				   FrontRightWheel.brakeTorque = backSpeed * virtualaxis;

				   BackLeftWheel.motorTorque = 0;
				   BackRightWheel.motorTorque = 0;
				   FrontLeftWheel.motorTorque = 0;
				   FrontRightWheel.motorTorque = 0;
			
		 
						}
				} else if (virtualaxis < 0) {
						// Mirrors the forward case: negative virtualaxis gives negative motor
						// torque. The brake uses -backSpeed so the brake torque stays positive.
						if (rigidbody.velocity.x <= 0.1) {
				   BackLeftWheel.brakeTorque = 0;
				   BackRightWheel.brakeTorque = 0;
				   FrontLeftWheel.brakeTorque = 0;
				   FrontRightWheel.brakeTorque = 0;
				   
				   BackLeftWheel.motorTorque = ((EngineTorque / GearRatio[CurrentGear]) * virtualaxis);
				   BackRightWheel.motorTorque = ((EngineTorque / GearRatio[CurrentGear]) * virtualaxis);
				   FrontLeftWheel.motorTorque = ((EngineTorque / GearRatio[CurrentGear]) * virtualaxis);
				   FrontRightWheel.motorTorque = ((EngineTorque / GearRatio[CurrentGear]) * virtualaxis);

			
			
						} else if (rigidbody.velocity.x > 0.1) {
				   BackLeftWheel.brakeTorque = -backSpeed * virtualaxis;
				   BackRightWheel.brakeTorque = -backSpeed * virtualaxis;
				   FrontLeftWheel.brakeTorque = -backSpeed * virtualaxis;
				   FrontRightWheel.brakeTorque = -backSpeed * virtualaxis;
				   
				   BackLeftWheel.motorTorque = 0;
				   BackRightWheel.motorTorque = 0;
				   FrontLeftWheel.motorTorque = 0;
				   FrontRightWheel.motorTorque = 0;
			
		 
						}
				}

				// With no input, neither branch above touches the wheels, so this holds the car
				// with 20 brake torque and clears motor torque.
				if (virtualaxis == 0) {		//stabilitate
						BackLeftWheel.brakeTorque = 20;
						BackRightWheel.brakeTorque = 20;
						FrontLeftWheel.brakeTorque = 20;
						FrontRightWheel.brakeTorque = 20;
			
						BackLeftWheel.motorTorque = 0;
						BackRightWheel.motorTorque = 0;
						FrontLeftWheel.motorTorque = 0;
						FrontRightWheel.motorTorque = 0;
				}
				// Only runs above 13; it then also zeroes z velocity.
				if (rigidbody.velocity.x > 13f) {
						rigidbody.velocity = new Vector3 (13f, rigidbody.velocity.y, 0);
						
				}

				if (DataStatic.isonair) {
						
						// The x-angle change is added as is when the car faces within 10° of y =
						// 90 and negated otherwise, so both facings count the same way. Changes of
						// 90° or more, such as the 0/360 wrap, are dropped.
						currentRotation = transform.eulerAngles.x-lastRotation;
						if (Mathf.Abs (90 - transform.eulerAngles.y) < 10){
								if(Mathf.Abs (currentRotation) < 90){
									flipRotation += currentRotation;
								}
						}else{
							if(Mathf.Abs (currentRotation) < 90){
									flipRotation += -currentRotation;
							}
						}
						lastRotation = transform.eulerAngles.x;
				} else {
						// On the ground all tracking restarts, so each jump is counted from zero.
						currentRotation = 0;
						lastRotation = 0;
						flipRotation = 0;
				}
	}
	void OnGUI(){
	}


	/// <summary>
	/// Loads the prefab on every call, spawns it at the origin, and passes the text through a
	/// "Display" message to its scripts.
	/// </summary>
	public void ShowMessage(string textinfo){
		Object prefab = Resources.Load("Prefabs/floatingText");
		GameObject floatingText = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
		floatingText.SendMessage("Display", textinfo);
	}

	public void OnCollisionExit () {
		// Wraps the delta into -180..180. For example, 10 after 350 gives -340, then +360 gives
		// 20.
		lastFrameRotation = transform.eulerAngles.x - lastRotation;
		if(lastFrameRotation > 180){
			lastFrameRotation -= 360;
		}else if(lastFrameRotation < -180){
			lastFrameRotation += 360 ;
		}
		flipRotation += lastFrameRotation;
		lastRotation = transform.eulerAngles.x;
	}
	
	public void OnCollisionEnter (Collision collision) {
		// Sign is ignored. Above 150 the grade follows the thresholds 250, 300 and 350 with
		// multipliers 1, 1.3, 1.6 and 2; for example, -400 becomes "Awesome flip800".
		flipRotation = Mathf.Abs (flipRotation);
		int flip = ((int)flipRotation);

		if (flipRotation > 150) {
			if(flipRotation < 250){
				ShowMessage("Decent flip" + flip);
				print ("Decent " + flipRotation);
			}else if(flipRotation < 300){
				ShowMessage("Good flip"+(flip * 1.3));
				print ("Good " + flipRotation);
			}else if(flipRotation < 350){
				ShowMessage("Great flip"+(flip * 1.6));
				print ("Great " + flipRotation);
			}else{
				ShowMessage("Awesome flip" + (flip*2));
				print ("Epiccc " + flipRotation);
			}
			lastFrameRotation = 0;
			flipRotation = 0;
			lastRotation = 0;
		}

		if (collision.transform.name == "Finish") {
			Stats.CurrentTime = Time.time - timp;
		}

		// Clears the rotation on every contact, so anything under 150 is discarded.
		lastFrameRotation = 0;
		flipRotation = 0;
		lastRotation = 0;
		
	}
	void OnTriggerEnter (Collider collider) {
		
		// The trigger path records the same elapsed time, so a later Finish contact overwrites the
		// earlier value.
		if (collider.transform.name == "Finish") {
			Stats.CurrentTime = Time.time - timp;
		}
		
	}
	void ControlCar() {



		// Cleared each step, so move stays set only while a touch is held. With several touches,
		// the last one in a zone decides.
		move = 0;
		foreach (Touch touch in Input.touches) {
						if (new Rect (0, 0, Screen.width / 2, Screen.height - (screenh * 3)).Contains (touch.position)) {		
								move = -1;
						}
						if (new Rect (Screen.width / 2, 0, Screen.width / 2, Screen.height - (screenh * 3)).Contains (touch.position)) {
								move = 1;
						}	
				}

				
		force = 0;
		// Readings between -0.5 and 0.5 times TiltSenz leave force at 0.
		if (Input.acceleration.y < -0.5 * TiltSenz) {
			force = -1;							//rear wheel flip
				}
		if (Input.acceleration.y > 0.5 * TiltSenz) {
			force = 1;							//front wheel flip
				}
		
		
	}
	
	/// <summary>
	/// At or above MaxEngineRPM it picks the lowest index whose ratio keeps back-left rpm below the
	/// maximum. At or below MinEngineRPM it picks the highest index whose ratio lifts back-right
	/// rpm above the minimum. If no ratio qualifies, the gear stays.
	/// </summary>
	void ShiftGears() {					//schimbarea treptelor dinamic
		int AppropriateGear;
		if (EngineRPM >= MaxEngineRPM) {
			AppropriateGear = CurrentGear;
			
			for (int i = 0; i < GearRatio.Length; i ++) {
				if (BackLeftWheel.rpm * GearRatio[i] < MaxEngineRPM) {
					AppropriateGear = i;
					break;
				}
			}
			CurrentGear = AppropriateGear;
		}
		
		if (EngineRPM <= MinEngineRPM) {
			AppropriateGear = CurrentGear;
			
			for (int j = GearRatio.Length-1; j >= 0; j --) {
				if (BackRightWheel.rpm * GearRatio [j] > MinEngineRPM) {
					AppropriateGear = j;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
	}
	
	
}
