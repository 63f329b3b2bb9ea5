/*
 * Runs the in-game heads-up display and its overlay menus for a driving level, and tracks progress
 * by horizontal distance. Start loads the textures, fonts and audio, subscribes to billing and
 * sign-in events, and reads the stored best distance. Update measures the car's x offset from a
 * recorded start position, raises the level counter, and freezes or resumes time from the pause
 * and end flags. OnGUI draws the gauges, then whichever overlay the flags select: pause, game
 * over, checkpoint confirmation, level complete or world unlock. Coins, unlock state and the best
 * distance go to PlayerPrefs through writePrefs and setmaxdist before a scene is left.
 */
using UnityEngine;
using System.Collections;

public class HUD_car : MonoBehaviour
{
	/// <summary>
	/// While true, Update holds Time.timeScale at 0 and OnGUI draws PauseMenu instead of the
	/// driving HUD.
	/// </summary>
	public bool           pause_game      = false;
	/// <summary>
	/// Static, so it outlives a scene load. While true, time is frozen and OnGUI runs the game-over
	/// flow; the buttons in that flow that load a scene clear it before doing so.
	/// </summary>
	public static bool    end_game        = false;
	/// <summary>
	/// Static, so Start resets it to false. While true, OnGUI draws the level-complete overlay and
	/// forces timeScale to 0 on every frame.
	/// </summary>
	public static bool    complete        = false;
	/// <summary>
	/// Set to Time.time in Start. The HUD timer shows Time.time minus this value, so it does not
	/// advance while timeScale is 0.
	/// </summary>
	public static double  TimeStart       = 0;
	
	public GameObject     CAMX;
	
	Texture2D             SpeedUP;
	Texture2D             SpeedDOWN;
	Texture2D             speedometer;
	Texture2D             boostometer;
	Texture2D             ac;
	
	Texture2D             pause_simplu;
	Texture2D             game_over_simplu;
	
	Texture2D             restart;
	Texture2D             restart_selectat;
	Texture2D             resume;
	Texture2D             resume_selectat;
	Texture2D             unlock_and_play_all;
	Texture2D             get_new_car;
	Texture2D             get_new_car_or_bike;
	Texture2D             get_all_cars;
	Texture2D             unlock_and_play_next_lvl;
	Texture2D             try_again;
	Texture2D             try_yes;
	Texture2D             try_no;
	Texture2D             no_normal;
	Texture2D             no_selectat;
	Texture2D             yes_normal;
	Texture2D             yes_selectat;
	Texture2D             main_menu;
	Texture2D             create_checkpoint;
	Texture2D             get_a_better_car;
	Texture2D             make_your_car_better;
	Texture2D             get_all_worlds;
	
	Texture2D             fuel;
	Texture2D             fuel_bar;
	Texture2D             fuel_bk_tr;
	Texture2D             fuel_bk_tr_bar_stroke;
	Texture2D             stroke_fuel_bar;
	Texture2D             green_bar;
	Texture2D             orange_bar;
	Texture2D             red_bar;
	
	Texture2D             congrats_simplu;
	Texture2D             coins_complete;
	Texture2D             next_lvl_complete;
	Texture2D             play_again_complete;
	Texture2D             distance_complete;
	
	Texture2D             distance_icon;
	Texture2D             time_icon;
	Texture2D             pause_icon;
    Texture2D             BTcoins;
	
	public GUIStyle       restartStyle;
	public GUIStyle       resumeStyle;
	public GUIStyle       tryYesStyle;
	public GUIStyle       tryNoStyle;
	public GUIStyle       labelStyle;
	public GUIStyle       distanceStyle;
	public GUIStyle       Level_;
	public GUIStyle       MeniuGUI;
	
	/// <summary>
	/// -1 marks a start that has not been recorded yet; Update replaces it on the first grounded
	/// frame. All distances, level thresholds and the best score are measured from it.
	/// </summary>
	public float          Pozitie_start 		= -1;
	/// <summary>
	/// Furthest x reached in this run. It only grows, and only after Pozitie_start has been
	/// recorded.
	/// </summary>
	public float          Pozitie_max;
	/// <summary>
	/// Follows Pozitie_max upward and never decreases.
	/// </summary>
	public float          Pozitie_max_stored;
	
	/// <summary>
	/// Highest distance level already rewarded. Start seeds it from the stored best, so a run pays
	/// coins only for levels beyond the previous best.
	/// </summary>
	private int           oldlevel				= 0;
	/// <summary>
	/// Best distance in whole metres for this scene and car. It is seeded from PlayerPrefs and
	/// raised live in OnGUI, so it never falls below the stored value.
	/// </summary>
	private int           levelbest				= 0;
	
	/// <summary>
	/// The screen is split into a 16 by 16 grid. On a 1920x1080 screen screenw is 120 and screenh
	/// is 67.5.
	/// </summary>
	private float         screenw;
	private float         screenh;
	/// <summary>
	/// Scale factors from a 960x640 reference layout; at 1920x1080 screenx is 2 and screeny is
	/// 1.6875.
	/// </summary>
	private float         screenx;
	private float         screeny;
	
	private Font          Barthowheel40;
	private float         alltimemax   			= 0;
	
 
	/// <summary>
	/// Static. When true, the first grounded frame sets the start to 0 instead of the car's x, then
	/// clears this flag and checkpoint_val.
	/// </summary>
	public static bool    checkpoint_inst 		= false; 
 	public static float   checkpoint_val 		= -1;
	public GUIStyle	      coinsStyle;
	
	private bool          checkpoint;
	/// <summary>
	/// Set by a successful checkpoint purchase. It drives the in-game notice and, during the end
	/// flow, replaces the game-over screen with ConfirmCheckPoint.
	/// </summary>
	private bool          buycheckpoint;
	/// <summary>
	/// Captured when the create-checkpoint button is pressed, written to PlayerPrefs, and shown in
	/// the confirmation text.
	/// </summary>
	private float         checkpointx;
	private float         checkpointy;
	
	Texture2D             MeniuCheckpoint;
	Texture2D             MeniuYes;
	Texture2D             MeniuNo;
	Texture2D             ConfirmCheckpoint;
	Texture2D             ConfirmOk;
	Texture2D             checkpointWarning;
	
	/// <summary>
	/// Run-level counter that starts at 1. Update raises it when distance thresholds are crossed
	/// and copies it into CarScript.level.
	/// </summary>
	public int            lvlcurent;
	/// <summary>
	/// True for 1.5 seconds after each level increment, which shows the "Level N" label.
	/// </summary>
	private bool          lvlshow;
	/// <summary>
	/// Guards ReportScore so the coins earned are submitted once per scene load, even though OnGUI
	/// runs every frame.
	/// </summary>
	private bool          gamecenterSent;
	/// <summary>
	/// True after a checkpoint purchase succeeds. Pressing create checkpoint again then shows the
	/// warning instead of starting another purchase.
	/// </summary>
	private bool          setCheckpoint;
	private bool          showCheckpointWarning;
	/// <summary>
	/// While true, the level-complete buttons are disabled and UnlockNextWorldMenu is drawn over
	/// them.
	/// </summary>
	private bool          showUnlockNextWorld;
	private Scene         lastPlayedScene;
	
	public GUIStyle       descriptionStyle;
	public GUIStyle       needMoreMoneyStyle;
	public GUIStyle       MENIU_btn;
	
	/// <summary>
	/// Shows the "Level N Completed!" banner for 2.5 seconds; it takes priority over the lvlshow
	/// label.
	/// </summary>
	private bool          ShowLevelUp;
		
	
	/// <summary>
	/// Removes the same seven handlers that Start adds, so the static manager events do not call
	/// into a destroyed HUD after a scene change.
	/// </summary>
	private void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent      -= billingSupportedEvent;
		GoogleIABManager.queryInventoryFailedEvent  -= queryInventoryFailed;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.purchaseSucceededEvent     -= PurchaseSuccedInGame;
		GoogleIABManager.purchaseFailedEvent	    -= purchaseFailedInGame;
		
		GPGManager.authenticationSucceededEvent     -= authenticationSucceeded;
		GPGManager.authenticationFailedEvent        -= authenticationFailed;
	}
	private void Start () 
	{
		// 0 means no checkpoint purchase is waiting for sign-in.
		purchaseid = 0;
		
		GoogleIABManager.billingSupportedEvent        += billingSupportedEvent;
		GoogleIABManager.queryInventoryFailedEvent    += queryInventoryFailed;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.purchaseSucceededEvent       += PurchaseSuccedInGame;
		GoogleIABManager.purchaseFailedEvent	      += purchaseFailedInGame;
		
		GPGManager.authenticationSucceededEvent += authenticationSucceeded;
		GPGManager.authenticationFailedEvent    += authenticationFailed;
		descriptionStyle.normal.textColor = Color.white;
		needMoreMoneyStyle.normal.textColor = Color.white;
		
		coinsStyle.font = Resources.Load("Grafica/Hud/Fonturi/Barthowheel_Regular") as Font;
		coinsStyle.normal.textColor = Color.yellow;
		
		
		// Screens at least 1024 pixels wide get the larger description and shortfall fonts.
		if (Screen.width >= 1024)
		{
			descriptionStyle.font = Resources.Load("Grafica/Hud/Fonturi/Barthowheel40") as Font;
			needMoreMoneyStyle.font = Resources.Load("Grafica/Hud/Fonturi/Barthowheel28") as Font;
		}
		else
		{
			descriptionStyle.font = Resources.Load("Grafica/Hud/Fonturi/Barthowheel28") as Font;
			needMoreMoneyStyle.font = Resources.Load("Grafica/Hud/Fonturi/Barthowheel19") as Font;
		}
	
		
		setCheckpoint = false;
		print("HUD RESTART");	
		
		// Stored as the text of a bool with "false" as the default. The flag is assigned straight
		// to mute, so a stored true silences the effects.
		Meniu_all.sound = bool.Parse(PlayerPrefs.GetString("sound", "false"));
		// This new object holds the effects source and AudioScript. The audios lookup below finds
		// it by the name "SFX", so the name must match.
		mmSfx = new GameObject();
		mmSfx.name = "SFX";
		mmSfx.AddComponent("AudioSource");
		mmSfx.audio.mute = Meniu_all.sound;
		mmSfx.audio.playOnAwake = false;
		mmSfx.AddComponent("AudioScript");
	
	
		Meniu_all.music = bool.Parse(PlayerPrefs.GetString("music", "false"));
		// A second AudioSource on the same object plays the looping ambience. Its clip is chosen
		// by scene name as "Sounds/Ambience - " plus the level name.
		ambience = mmSfx.AddComponent("AudioSource") as AudioSource;
		ambience.mute = Meniu_all.music;
        ambience.clip = Resources.Load("Sounds/Ambience - "+Application.loadedLevelName) as AudioClip;	
        ambience.loop = true;
		ambience.Play();
		
		// Separate looping theme object at volume 0.2, muted by the same music flag as the
		// ambience.
		GameObject GameSound = new GameObject();
		GameSound.name = "In Game Sound";
		GameSound.AddComponent("AudioSource");
		GameSound.audio.clip = Resources.Load("Sounds/In Game Theme") as AudioClip;
		GameSound.audio.loop=true;
		GameSound.audio.volume = 0.2f;
		GameSound.audio.mute = Meniu_all.music;
		GameSound.audio.Play();
		
		// Reset here because the static value survives the previous scene.
		complete 				= false;
		tap                     = Resources.Load("Sounds/Button Tap")      as AudioClip; 
		lvlcurent				= 1;
		CarScript.level         = lvlcurent;
		audios                  = GameObject.Find("SFX").GetComponent("AudioScript")  as AudioScript;
		// Snapshot of the balance at the start of the run. Later CoinEnd = coins - MoneyLevel
		// gives the coins earned in this run, which is reported as the score.
		MoneyLevel              = Meniu_all.coins; 
		checkpoint 				= false;
		
		screenw                 = Screen.width / 16.0f;
		screenh                 = Screen.height / 16.0f;
		screenx					= Screen.width / 960.0f;
		screeny					= Screen.height / 640.0f;
		
		
		SpeedDOWN	            = (Texture2D)Resources.Load("Grafica/Hud/SpeedDOWN");
		SpeedUP		            = (Texture2D)Resources.Load("Grafica/Hud/SpeedUP");
		speedometer             = (Texture2D)Resources.Load("Grafica/Hud/speed");
		boostometer             = (Texture2D)Resources.Load("Grafica/Hud/boost");
		ac                      = (Texture2D)Resources.Load("Grafica/Hud/ac");
		
		pause_simplu            = (Texture2D)Resources.Load("Grafica/Hud/pause/pause_simplu");
		restart                 = (Texture2D)Resources.Load("Grafica/Hud/pause/restart");
		resume                  = (Texture2D)Resources.Load("Grafica/Hud/pause/resume");
		get_new_car             = (Texture2D)Resources.Load("Grafica/Hud/pause/get_new_car");
		restart_selectat        = (Texture2D)Resources.Load("Grafica/Hud/pause/restart_selectat");
		resume_selectat         = (Texture2D)Resources.Load("Grafica/Hud/pause/resume_selectat");
		main_menu               = (Texture2D)Resources.Load("Grafica/Hud/pause/Main");
		
		no_normal               = (Texture2D)Resources.Load("Grafica/Hud/game_over/no_normal");
		no_selectat             = (Texture2D)Resources.Load("Grafica/Hud/game_over/no_selectat");
		yes_normal              = (Texture2D)Resources.Load("Grafica/Hud/game_over/yes_normal");
		yes_selectat            = (Texture2D)Resources.Load("Grafica/Hud/game_over/yes_selectat");
		get_new_car_or_bike     = (Texture2D)Resources.Load("Grafica/Hud/pause/get_new_car_or_bike");
		get_all_cars            = (Texture2D)Resources.Load("Grafica/Hud/pause/get_all_cars");
		unlock_and_play_all     = (Texture2D)Resources.Load("Grafica/Hud/pause/unlock_and_play_all");
		
		game_over_simplu        = (Texture2D)Resources.Load("Grafica/Hud/game_over/game_over_simplu");
		unlock_and_play_next_lvl= (Texture2D)Resources.Load("Grafica/Hud/game_over/unlock_and_play_next_lvl");
		try_again               = (Texture2D)Resources.Load("Grafica/Hud/game_over/try_again");
		try_yes                 = (Texture2D)Resources.Load("Grafica/Hud/game_over/try_yes");
		try_no                  = (Texture2D)Resources.Load("Grafica/Hud/game_over/try_no");
		create_checkpoint       = (Texture2D)Resources.Load("Grafica/Hud/game_over/create_checkpoint");
		checkpointWarning		= (Texture2D)Resources.Load("Grafica/Hud/game_over/already have checkpoint");
		get_a_better_car        = (Texture2D)Resources.Load("Grafica/Hud/game_over/get_a_better_car");
		make_your_car_better    = (Texture2D)Resources.Load("Grafica/Hud/game_over/make_your_car_better");
		
		fuel                    = (Texture2D)Resources.Load("Grafica/Hud/Fuel/fuel");
		fuel_bar                = (Texture2D)Resources.Load("Grafica/Hud/Fuel/fuel_bar");
		fuel_bk_tr              = (Texture2D)Resources.Load("Grafica/Hud/Fuel/fuel_bk_tr");
		fuel_bk_tr_bar_stroke   = (Texture2D)Resources.Load("Grafica/Hud/Fuel/fuel_bk_tr_bar_stroke");
		stroke_fuel_bar         = (Texture2D)Resources.Load("Grafica/Hud/Fuel/stroke_fuel_bar");
		green_bar               = (Texture2D)Resources.Load("Grafica/Hud/Fuel/green_bar");
		orange_bar              = (Texture2D)Resources.Load("Grafica/Hud/Fuel/orange_bar");
		red_bar                 = (Texture2D)Resources.Load("Grafica/Hud/Fuel/red_bar");
		
		congrats_simplu         = (Texture2D)Resources.Load("Grafica/Hud/lvl_comp/congrats_simplu");
		coins_complete          = (Texture2D)Resources.Load("Grafica/Hud/lvl_comp/coins_complete");
		next_lvl_complete       = (Texture2D)Resources.Load("Grafica/Hud/lvl_comp/next_lvl_but");
		play_again_complete     = (Texture2D)Resources.Load("Grafica/Hud/lvl_comp/play_again_but");
		distance_complete       = (Texture2D)Resources.Load("Grafica/Hud/lvl_comp/distance_complete");
		
		BTcoins                 = (Texture2D)Resources.Load("Grafica/Meniu/Main/coin");
		
		distance_icon           = (Texture2D)Resources.Load("Grafica/Hud/Icons/distance_icon");
		time_icon               = (Texture2D)Resources.Load("Grafica/Hud/Icons/time_icon");
		pause_icon              = (Texture2D)Resources.Load("Grafica/Hud/Icons/pause_icon");
		
		Barthowheel40           = (Font)Resources.Load("Grafica/Hud/Fonturi/Barthowheel40");
	  	
		
		
		MeniuCheckpoint			= (Texture2D)Resources.Load("Grafica/Ingame/Checkpoint_meniu/Meniu");
		MeniuYes				= (Texture2D)Resources.Load("Grafica/Ingame/Checkpoint_meniu/Yes");
		MeniuNo					= (Texture2D)Resources.Load("Grafica/Ingame/Checkpoint_meniu/No");
		ConfirmCheckpoint		= (Texture2D)Resources.Load("Grafica/Ingame/Checkpoint_meniu/Confirm");
		ConfirmOk				= (Texture2D)Resources.Load("Grafica/Ingame/Checkpoint_meniu/Ok");	
		
		//all worlds in meniu
		get_all_worlds          = (Texture2D)Resources.Load("Grafica/Hud/lvl_comp/get_all_worlds");
		
		distanceStyle.font                   = Barthowheel40;
		distanceStyle.normal.textColor       = Color.white;
		
		// The active background is the pressed image, so each button swaps its texture while it is
		// held.
		tryYesStyle.normal.background        = yes_normal;
		tryYesStyle.active.background        = yes_selectat;
		
		tryNoStyle.normal.background         = no_normal;
		tryNoStyle.active.background         = no_selectat;
		
		restartStyle.normal.background       = restart;
		restartStyle.active.background       = restart_selectat;
		
		resumeStyle.normal.background        = resume;
		resumeStyle.active.background        = resume_selectat;
				
		TimeStart                            = Time.time;
		// Both values come from the same PlayerPrefs key; getmaxlevel converts the stored metres
		// into a level index.
		levelbest                            = readmaxdist();
		oldlevel                             = getmaxlevel();
		
	}
	
	/// <summary>
	/// Sign-in success initialises billing. The handlers below continue the chain, and
	/// queryInventorySucceededEvent buys the checkpoint only if EndGame set purchaseid to 1.
	/// </summary>
	private void authenticationSucceeded( string result )
	{
		Debug.Log( "Authentication succeded with result:" + result);
	           GoogleIAB.init("YOUR_GOOGLE_PLAY_LICENSE_KEY");
	}
	 
	private void authenticationFailed( string result )
	{
		// Drops any checkpoint purchase that was waiting for sign-in.
		Debug.Log( "Authentication failed with result:" + result);
		purchaseid = 0;
	}
	
	
	private void billingSupportedEvent()
	{
		 // Inventory is queried for every product id in this list, not only the checkpoint.
		 string[] skus = { 
				"hill_climb_checkpoint_new",
			 	"hill_climb_coin57",
			 	"hill_climb_coin502",
			 	"hill_climb_coin32",
			 	"hill_climb_coin242",
			 	"hill_climb_coin117",
			 	"hill_climb_cars",
			 	"hill_climb_worlds"};
   	     GoogleIAB.queryInventory(skus);
		Debug.Log("Query inventory success");
 	}
	
	/// <summary>
	/// Both lists are ignored. The checkpoint is bought only when a purchase is pending, and
	/// purchaseid is reset either way, so a later query cannot trigger a second purchase.
	/// </summary>
	private void queryInventorySucceededEvent(System.Collections.Generic.List<GooglePurchase> purchases, System.Collections.Generic.List<GoogleSkuInfo> skus)
	{
  		Debug.Log ("queryInventorySucceededEvent" );
		if (purchaseid!=0)
		{
			GoogleIAB.purchaseProduct("hill_climb_checkpoint_new");
		} 
		purchaseid = 0;
	}
	
	private void queryInventoryFailed(string error)
 	{
 		 Debug.Log("Query inventory failed reason: " + error);
		purchaseid = 0;
	}
	
	/// <summary>
	/// Only the checkpoint product is handled here; other product ids fall through with no effect.
	/// </summary>
	private void PurchaseSuccedInGame(GooglePurchase pTemp)
	{
		Debug.Log("Purchase succeded");
		switch(pTemp.productId)
        { 
			case "hill_climb_checkpoint_new":
				// The checkpoint is stored under the scene name at the car's position at the
				// moment of purchase, which may differ from checkpointx and checkpointy.
				Staticinfo.setCheckpoint(Application.loadedLevelName, transform.position.x, transform.position.y);
				PlayerPrefs.SetString("BuyX", string.Empty);
				buycheckpoint = true;
				setCheckpoint = true;
				// Consumed so that the same product can be bought again in a later run.
				GoogleIAB.consumeProduct(pTemp.productId);
				break;
		}
	}
	
	private void purchaseFailedInGame(string error) 
	{
		Debug.Log("FAILED TO PURCHASE : " + error);
	}
	
	private string Buy = string.Empty;
	/// <summary>
	/// Order matters: the start is fixed before the maximum is tracked, and the time scale is set
	/// before the level thresholds are checked.
	/// </summary>
	private void Update()
	{
		// Maps absolute speed linearly to a needle angle: speed 0 gives -100 degrees, 7.5 gives 0,
		// and 15 gives 100. The angle is not clamped.
		rot = 200.0f * Mathf.Abs(CarScript.carVelocity) / 15.0f - 100;
		inAppPurchase();
		// The start is taken on the first frame the car is not airborne, so distance counts from
		// where it first touches ground.
		if (!DataStatic.isonair && Pozitie_start == -1 && !checkpoint_inst)
		{
			Pozitie_start = transform.position.x;
		}
		else  if (!DataStatic.isonair && Pozitie_start == -1 && checkpoint_inst)
		{
			// From a checkpoint, distance is measured from world x = 0 rather than from the spawn
			// point. The flags are cleared so the next load uses the normal path.
			Pozitie_start 		  = 0;
			checkpoint_val        = -1;
			checkpoint_inst       = false;
 		}
		
		if (transform.position.x > Pozitie_max && Pozitie_start != -1) 
		{
			Pozitie_max = transform.position.x;
		}
		
		if (Pozitie_max > Pozitie_max_stored)
		{
			Pozitie_max_stored = Pozitie_max;
		}
		
		// Exactly one of these two blocks applies each frame: any one of the three flags freezes
		// time, and only all three being clear resumes it.
		if (pause_game || DataStatic.end_game || end_game)
		{
			print("TimeScale1");
			Time.timeScale = 0.0f;
		}
		
		if (!pause_game && !DataStatic.end_game && !end_game)
		{
			Time.timeScale = 1.0f;
		}
		
		// Levels 1 to 5 end when the distance passes lvlcurent * 150, so level 1 ends at 150 and
		// level 5 at 750. From level 6 the threshold is 900 + (lvlcurent - 6) * 200, giving 900,
		// 1100 and so on. At most one level is added per frame.
		if (lvlcurent < 6)
		{
			// Uses the current x, not the maximum, and takes the absolute value, so moving in
			// either direction from the start counts.
			if (Mathf.Abs(transform.position.x - Pozitie_start) > lvlcurent * 150)
			{
				print(" aaaaa " + lvlshow +"  "+lvlcurent);
				
				lvlcurent++;
				lvlshow = true;
				CarScript.coinslevel = 0.0f;
				StartCoroutine(lvlShow());
			}
		}
		else 
		{
			if (Mathf.Abs(transform.position.x - Pozitie_start) > 900 + (lvlcurent - 6) * 200)
			{
				print(" aaaaa " + lvlshow +"  "+lvlcurent);
				lvlcurent++;
				lvlshow = true;
				CarScript.coinslevel = 0.0f;
				StartCoroutine(lvlShow());
			}
		}
	}
	 
	/// <summary>
	/// Sets the coin target for the new level by band: levels up to 2 get 500, 3 to 4 get 600, 5 to
	/// 6 get 700, 7 to 8 get 800, and above 8 get 900. It then adds 50 per scene index; for
	/// example, level 3 in scene 2 gives 600 + 100 = 700.
	/// </summary>
	private IEnumerator lvlShow()
	{
		if (lvlcurent <= 2)
			CarScript.coinsPerLevel = 500.0f; 
		else if (lvlcurent >2 && lvlcurent <= 4)
			CarScript.coinsPerLevel = 600.0f;
		else if (lvlcurent >4 && lvlcurent <= 6)
			CarScript.coinsPerLevel = 700.0f;
		else if (lvlcurent >6 && lvlcurent <= 8)
			CarScript.coinsPerLevel = 800.0f;
		else if (lvlcurent > 8)
			CarScript.coinsPerLevel = 900.0f;
		
		audios.PlayLevelComplete();
		CarScript.coinsPerLevel += Meniu_all.sceneSelected * 50;
		CarScript.level = lvlcurent;
		CarScript.startCoroutine = false;
		print("  lvlc  "+lvlcurent);
		// Scaled-time wait, so the label stays up longer if the game is paused meanwhile.
		yield return new WaitForSeconds(1.5f);
		lvlshow = false;
		
	}
	
	public int MoneyLevel;
	public int CoinEnd;
	
	private void inAppPurchase()
	{
	}
	
	GameObject mmSfx;
	public static AudioSource ambience;
	AudioClip tap;

	public static AudioScript audios;
	
	/// <summary>
	/// 1 marks a checkpoint purchase waiting for sign-in; 0 means none is pending.
	/// </summary>
	private float purchaseid;
	int nextLevelDistance;
	public float xx;
	public float yy;
	/// <summary>
	/// Static switch that disables every HUD control while true.
	/// </summary>
	public static bool disableGui;
	/// <summary>
	/// Draws the notice in the frame the coroutine starts from OnGUI. Six seconds later it clears
	/// both purchase flags, which also lets a new checkpoint purchase through instead of the
	/// warning.
	/// </summary>
	private IEnumerator showCheckpointInGame()
	{
		GUI.DrawTexture(new Rect(Screen.width*0.35f,0,Screen.width*0.4f,Screen.height*0.1f),ConfirmCheckpoint);
		GUI.Label(new Rect(Screen.width*0.4f,0,Screen.width*0.4f,Screen.height*0.1f),"Checkpoint was created \n on the " + checkpointx.ToString("00.00") + " meters",distanceStyle);
		yield return new WaitForSeconds(6);
		buycheckpoint = false;
		setCheckpoint = false;

	}
	/// <summary>
	/// Draw order matters. Gauges come first, then the overlays chosen by the flags, and the needle
	/// last, because RotateAroundPivot rotates everything drawn after it in this call.
	/// </summary>
	void OnGUI() 
	{
		GUI.enabled = !disableGui;
		if (buycheckpoint && !end_game)
		{
			StartCoroutine("showCheckpointInGame");
		}
		GUI.DrawTexture(new Rect(220 * screenx, 530 * screeny, 128 * screenx, 128 * screeny), speedometer);
		GUI.DrawTexture(new Rect(610 * screenx, 530 * screeny, 128 * screenx, 128 * screeny), boostometer);
		GUI.DrawTexture(new Rect((Screen.width / 2) - 2 * screenw, Screen.height - 1.5f * screenh, 4 * screenw, 1.5f * screenh),fuel_bk_tr_bar_stroke);   
		GUI.DrawTexture(new Rect((Screen.width / 2) - 2 * screenw, Screen.height - 1.5f * screenh, 4 * screenw, 1.5f * screenh),fuel);
		// Colour bands: above 50 green, above 25 orange, otherwise red. The width is fuel/100 of
		// 2.8 grid cells, so fuel 40 draws an orange bar 1.12 * screenw wide.
		if (CarScript.fuel > 50.0f)
			GUI.DrawTexture(new Rect((Screen.width / 2) - 1.05f * screenw, Screen.height - 1.17f * screenh, (CarScript.fuel / 100.0f) * 2.8f * screenw, 0.9f * screenh),green_bar);            
		else if (CarScript.fuel > 25.0f)
			GUI.DrawTexture(new Rect((Screen.width / 2) - 1.05f * screenw, Screen.height - 1.17f * screenh, (CarScript.fuel / 100.0f) * 2.8f * screenw, 0.9f * screenh),orange_bar); 
		else
			GUI.DrawTexture(new Rect((Screen.width / 2) - 1.05f * screenw, Screen.height - 1.17f * screenh, (CarScript.fuel / 100.0f) * 2.8f * screenw, 0.9f * screenh),red_bar); 
		
		// The driving HUD appears only while no overlay state is active.
		if (!pause_game && !end_game && !DataStatic.end_game && !complete)
		{

			GUI.DrawTexture(new Rect(screenw *      0.5f, screenh *     12.5f,      screenw * 3, screenh * 3),SpeedDOWN);
			GUI.DrawTexture(new Rect(screenw *     13.5f, screenh *     11.5f,      screenw * 2, screenh * 4),SpeedUP);
			
			

			// Awards coins for new distance levels before the labels below are drawn.
			checklevel();
			
			GUI.DrawTexture(new Rect(0.15f * screenw, 0.15f * screenh, 1.2f * screenh, 1.2f * screenh), distance_icon);
			
			if (Pozitie_max - Pozitie_start > levelbest)
				   levelbest = (int) (Pozitie_max - Pozitie_start);
			
			// The distance needed for the next unrewarded level, the inverse of getmaxlevel. An
			// oldlevel of 2 gives 450; an oldlevel of 6 gives 900 + 200 = 1100.
			if (oldlevel < 6)
					nextLevelDistance = (oldlevel + 1) * 150;
				else
					nextLevelDistance = 900 + (oldlevel - 5) * 200;
			// Shows the current offset from the start, which can be below the best or maximum when
			// the car rolls back.
			GUI.Label(new Rect(1.3f * screenw, 0.25f * screenh, 7 * screenw, 2f * screenh), Mathf.Abs(transform.position.x - Pozitie_start).ToString("0") + " m/" + nextLevelDistance + "m (Best: " + levelbest +")",distanceStyle);
			
			GUI.DrawTexture(new Rect(0.15f * screenw, 1.15f * screenh, 1.2f * screenh, 1.2f * screenh), time_icon);
			                
			GUI.Label(new Rect(1.3f * screenw, 1.25f * screenh, 2 * screenw, 2f * screenh), (Time.time - TimeStart).ToString("0.0"),distanceStyle);
							
            GUI.DrawTexture(new Rect(0.2f * screenw, 2.5f * screenh ,screenh, screenh),BTcoins);
            
            GUI.Label(new Rect(1.3f * screenw, 2.5f * screenh, 2 * screenw, 2f * screenh), Meniu_all.coins.ToString() ,distanceStyle);
			
		
	   
			MeniuGUI.normal.background = pause_icon;

			// Pausing saves the best distance and shows an ad on every press.
			if ( GUI.Button(new Rect(Screen.width - 2 * screenw, 0.15f * screenh, screenw*1.5f,screenh*2.0f), "",MeniuGUI))
				{
					mmSfx.audio.PlayOneShot(tap);
					print("pause");
					pause_game = true;
 					setmaxdist(Mathf.Abs(levelbest));
					showAd();
	            }
			
			
			
			if (ShowLevelUp)
			{
				GUI.color = Color.red;
				GUI.Label(new Rect(screenw * 6.5f, screenh * 7, screenw * 3, screenh * 4), LevelUp,distanceStyle);
			}
			
			// The plain "Level N" label is hidden while the completion banner is up.
			if (lvlshow && !ShowLevelUp)
			{
				
					GUI.color = Color.red;
					GUI.Label(new Rect(screenw * 6.5f, screenh * 7, screenw * 3, screenh * 4), "Level " + lvlcurent,distanceStyle);
				 
			}
		}	
		
		if (pause_game == true)
		{
			PauseMenu();
		}
		
		if (end_game == true)
		{
			
			// Reports the coins earned this run once, using the scene name to choose the
			// leaderboard.
			if (!gamecenterSent)
			{
				CoinEnd = Meniu_all.coins - MoneyLevel;
				ReportScore(CoinEnd,Application.loadedLevelName); 
				gamecenterSent = true;
			}	
			
			
			// After a purchase the confirmation replaces the game-over screen; otherwise the
			// warning, when set, replaces it.
			if (buycheckpoint)
			{
				ConfirmCheckPoint();
			}
			else if (!showCheckpointWarning)
				 EndGame();
			else ShowCheckpointWarning();
		}
		
		if (complete)
		{
			// Disables the complete-overlay buttons while the unlock menu is open;
			// UnlockNextWorldMenu turns GUI back on for its own buttons.
			GUI.enabled = !showUnlockNextWorld;
			// Runs on every frame the overlay is shown, so the saved state tracks any coin changes
			// immediately.
			writePrefs();
			setmaxdist(Mathf.Abs(levelbest));
			print("TimeScale2");
			Time.timeScale = 0.0f;
			GUI.DrawTexture(new Rect(Screen.width / 2 - 4.0f * screenw, Screen.height / 2 - 8.0f * screenh, 8.0f * screenw, 14 * screenh), congrats_simplu);
			
			MeniuGUI.normal.background = distance_complete;
            // This button closes the overlay by clearing complete; Update then resumes time if no
            // other flag is set.
            if ( GUI.Button(new Rect(5.0f * screenw, screenh * 2.6f, screenw*3.1f,1.5f * screenh), "",MeniuGUI))
			{
					mmSfx.audio.PlayOneShot(tap);
					print("complete");
					complete = false;
	        }
            
            GUI.Label(new Rect(8.0f * screenw, screenh * 3.0f, screenw*3.1f,1.5f * screenh),(Mathf.Abs(Pozitie_max - Pozitie_start)).ToString("0.00"),labelStyle);	
			
            MeniuGUI.normal.background = coins_complete;
			
            if ( GUI.Button(new Rect(5.0f * screenw, screenh * 4.0f, screenw*3.1f,1.5f * screenh), "",MeniuGUI))
			{
            }
			
            GUI.Label(new Rect(8.0f * screenw, screenh * 4.3f, screenw*3.1f,1.5f * screenh),Meniu_all.coins.ToString(),labelStyle);	    
			
			// Offers the next world only when the entry after the current index is not the "Get
			// them all!" placeholder scene. The scenes list must hold an entry at sceneSelected +
			// 1.
			if (((Scene)Staticinfo.scenes[Meniu_all.sceneSelected+1]).name !="Get them all!")
			{
				MeniuGUI.normal.background = next_lvl_complete;
				if ( GUI.Button(new Rect((Screen.width / 2 - screenw*3), screenh* 5.5f , screenw * 3, screenh * 1.5f), "",MeniuGUI))
				{
					mmSfx.audio.PlayOneShot(tap);
					GUI.depth = 0;
					print("next level");
					// Incremented before the lock check, so both the unlock menu and the load use
					// the next world. Cancel in the unlock menu steps it back.
					Meniu_all.sceneSelected ++;
                    lastPlayedScene = (Scene)Staticinfo.scenes[Meniu_all.lastPlayedLevel];
					// These textures are placed in Meniu_all statics for UnlockNextWorldMenu,
					// which unloads them when either of its buttons is pressed.
					Meniu_all.cadru_simplu      = (Texture2D)Resources.Load("Grafica/Meniu/Unlock/cadru_simplu");
					Meniu_all.background_75     = (Texture2D)Resources.Load("Grafica/Meniu/Unlock/background_75");
		            Meniu_all.selectedCarTex    = Resources.Load("Grafica/Meniu/Meniu_Poze_Teren2/teren_" + Meniu_all.sceneSelected+"b")  as Texture;
					Meniu_all.cancel            = (Texture2D)Resources.Load("Grafica/Meniu/Unlock/cancel");
					Meniu_all.single_coin       = (Texture2D)Resources.Load("Grafica/Meniu/Get_Coins/coin");
					Meniu_all.get_it            = (Texture2D)Resources.Load("Grafica/Meniu/Unlock/get_it");
					if (((Scene)Staticinfo.scenes[Meniu_all.sceneSelected]).locked)
					{      
	                     showUnlockNextWorld = true;
	                }
		            else
		            {
			             Application.LoadLevel(((Scene)Staticinfo.scenes[Meniu_all.sceneSelected]).name);
		            }
		         }
			}
			MeniuGUI.normal.background = play_again_complete;
			if ( GUI.Button(new Rect(Screen.width / 2, screenh* 5.5f , screenw * 3, screenh * 1.5f), "",MeniuGUI))
			{
				mmSfx.audio.PlayOneShot(tap);
				print("play again");
				complete = false;
				// Sets Staticinfo.editortouchreload before reloading when the current scene is
				// Touch_Editor.
				if (Application.loadedLevelName == "Touch_Editor")
				{
					Staticinfo.editortouchreload = true;
				}
				writePrefs();
				Application.LoadLevel(Application.loadedLevel);
			}
			
			MeniuGUI.normal.background = main_menu;
			if ( GUI.Button(new Rect(Screen.width / 2 - screenw*2.0f, screenh* 6.8f , screenw * 4, screenh * 1.8f), "", MeniuGUI))
			{
				mmSfx.audio.PlayOneShot(tap);
				print("main menu");
				// meniulevel picks the page the Meniu scene opens on; these overlays use the
				// values 0, 1, 2 and 4.
				Meniu_all.meniulevel = 0;
				Meniu_all.fromGame = true;
				Meniu_all.lastPlayedLevel = Meniu_all.sceneSelected;
				writePrefs();
				Application.LoadLevel("Meniu");
			}
			
			MeniuGUI.normal.background = get_new_car_or_bike;
			if ( GUI.Button(new Rect(Screen.width / 2 - screenw * 3, screenh * 10.1f , screenw * 6, screenh * 1.8f),"",MeniuGUI))
			{
				mmSfx.audio.PlayOneShot(tap);
				print("get new car or bike");
				Meniu_all.meniulevel = 1;
				writePrefs();
				Application.LoadLevel("Meniu");
			}
			
			MeniuGUI.normal.background = get_all_cars;
			if ( GUI.Button(new Rect(Screen.width / 2 - screenw * 3 , screenh * 11.7f , screenw * 6, screenh * 1.8f), "",MeniuGUI))
			{
				mmSfx.audio.PlayOneShot(tap);
				print("get all cars");
				Meniu_all.meniulevel = 1;
				Meniu_all.PosVeh = 10;
				writePrefs();
				Application.LoadLevel("Meniu");
			}
			
			MeniuGUI.normal.background = get_all_worlds;
			if ( GUI.Button(new Rect(Screen.width / 2 - screenw * 3 , screenh * 8.5f , screenw * 6, screenh * 1.8f), "",MeniuGUI))
			{
				mmSfx.audio.PlayOneShot(tap);
				print("get all cars");
				Meniu_all.meniulevel = 2;
				Meniu_all.PosVeh = 7;
				writePrefs();
				Application.LoadLevel("Meniu");
			}
			
			// Covers a level completion that happens without the end flow, so a score is still
			// sent once.
			if (!gamecenterSent)
			{
				CoinEnd = Meniu_all.coins - MoneyLevel;
				ReportScore(CoinEnd,Application.loadedLevelName); 
				gamecenterSent = true;
			}
			
		}
		
		if (showUnlockNextWorld)
		{
			UnlockNextWorldMenu();
		}
		
		// The pivot is the centre of the speedometer rectangle plus small pixel offsets. The
		// rotation stays in the GUI matrix for the rest of this call, which is why the needle is
		// drawn last.
		GUIUtility.RotateAroundPivot(rot, new Vector2(220 * screenx + 64 * screenx + 2.5f , 530 * screeny + 64 * screeny + 3.5f));
		GUI.DrawTexture(new Rect(220 * screenx, 530 * screeny, 128 * screenx, 128 * screeny), ac);
		
	}
	
	private void PauseMenu()
	{
		GUI.DrawTexture(new Rect(Screen.width / 2 - 4 * screenw, Screen.height / 2 - 6 * screenh, 8 * screenw, 12 * screenh), pause_simplu);

		// The lines after LoadLevel still run in this call, so the preferences are written and the
		// flags cleared.
		if ( GUI.Button(new Rect(Screen.width / 2 + 0.2f * screenw, screenh* 4.5f , screenw * 3, screenh * 2), "",restartStyle))
		{
			mmSfx.audio.PlayOneShot(tap);
			print("restart");
			Application.LoadLevel(Application.loadedLevel);
			writePrefs();
			pause_game = false;
			DataStatic.end_game = false;
			end_game = false;
		}
			
		// Resume only clears the flags; Update restores timeScale on the next frame.
		if ( GUI.Button(new Rect(Screen.width / 2 - screenw * 3.2f, screenh* 4.5f, screenw * 3, screenh * 2) ,"",resumeStyle))
		{
			mmSfx.audio.PlayOneShot(tap);
			print("resume");
			pause_game = false;
			end_game = false;
		}
		
		MeniuGUI.normal.background = main_menu;
		if ( GUI.Button(new Rect(Screen.width / 2 - screenw * 2f, screenh* 7.3f, screenw * 4, screenh * 2.3f),"",MeniuGUI))
		{
			mmSfx.audio.PlayOneShot(tap);
			print("main menu");
			Meniu_all.meniulevel = 0;
			writePrefs();
			Meniu_all.lastPlayedLevel = Meniu_all.sceneSelected;
			Meniu_all.fromGame = true;
			pause_game = false;
			end_game = false;
			Application.LoadLevel("Meniu");
		}
		
		MeniuGUI.normal.background = get_new_car_or_bike;
		if ( GUI.Button(new Rect(Screen.width / 2 - screenw * 3, screenh* 9.5f, screenw * 6, screenh * 1.8f),"",MeniuGUI))
		{
			mmSfx.audio.PlayOneShot(tap);
			print("get new car or bike");
			Meniu_all.meniulevel = 1;
			writePrefs();
			pause_game = false;
			end_game = false;
			Application.LoadLevel("Meniu");
		}
			
		MeniuGUI.normal.background = get_all_cars;
		if ( GUI.Button(new Rect(Screen.width / 2 - screenw * 3 , screenh* 11.4f, screenw * 6, screenh * 2.3f),"",MeniuGUI))
		{
			mmSfx.audio.PlayOneShot(tap);
			print("get all cars");
			Meniu_all.meniulevel = 1;
			Meniu_all.PosVeh = 10;
			writePrefs();
			pause_game = false;
			end_game = false;
			Application.LoadLevel("Meniu");
		}
		
    }
	
	/// <summary>
	/// Turns GUI back on so its buttons work even though the complete overlay disabled them. The
	/// price comes from the scene at the already incremented sceneSelected.
	/// </summary>
	private void UnlockNextWorldMenu()
	{

		GUI.enabled = true;
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Meniu_all.background_75);	
		GUI.DrawTexture(new Rect(screenw * 1.8f, 1.0f * screenh, Screen.width - 3.6f * screenw, Screen.height - 3.0f * screenh), Meniu_all.cadru_simplu);
		
		int sceneSelected = Meniu_all.sceneSelected;
		int priceOfSceneSelected = 0;
		
		Scene scene = null;
		
		scene = Staticinfo.getScene(sceneSelected);
		priceOfSceneSelected = scene.cost;
		
				GUI.DrawTexture(new Rect(screenw * 4, 3.5f * screenh, 8 * screenw, 6 * screenh), Meniu_all.selectedCarTex);

				
				GUI.Label(new Rect(Meniu_all.textsPosX*5, 9.4f*screenh, 10 * screenw, 2 * screenh), "Unlock cost: " + priceOfSceneSelected.ToString("#,##0.##") + " Coins", descriptionStyle);
				
				// Shows the shortfall only when coins are short; for example, cost 5000 with 3200
				// coins reads "You need: 1,800 Coins more".
				if (priceOfSceneSelected > Meniu_all.coins)
				GUI.Label(new Rect(Meniu_all.textsPosX*5.5f, 10.3f*screenh, 10 * screenw, 2 * screenh), "(You need: " + (priceOfSceneSelected-Meniu_all.coins).ToString("#,##0.##") + " Coins more)", needMoreMoneyStyle);
				
        		MENIU_btn.normal.background = Meniu_all.cancel;
		        // Cancel unloads the six borrowed textures, steps sceneSelected back, and closes
		        // the menu. complete stays true, so the level-complete overlay returns.
		        if ( GUI.Button(new Rect(screenw * 1.8f, 1.0f * screenh, 2 * screenw ,2 * screenh), "",MENIU_btn))
		        {
					mmSfx.audio.PlayOneShot(tap);
					Resources.UnloadAsset(Meniu_all.cadru_simplu);
					Resources.UnloadAsset(Meniu_all.background_75); 
					Resources.UnloadAsset(Meniu_all.selectedCarTex); 
					Resources.UnloadAsset(Meniu_all.cancel); 
					Resources.UnloadAsset(Meniu_all.single_coin); 
					Resources.UnloadAsset(Meniu_all.get_it); 
					Meniu_all.sceneSelected --;
					showUnlockNextWorld = false;
		        }	
				
				
				MENIU_btn.normal.background = Meniu_all.get_it;
				if ( GUI.Button(new Rect((Screen.width / 2 - 2 * screenw), (Screen.height / 2 + 3 * screenh), 4 *screenw, 2*screenh), "",MENIU_btn))
		        {
			        mmSfx.audio.PlayOneShot(tap);
			        // When affordable, the world is unlocked, the price deducted and the result
			        // saved before loading it. Otherwise the Meniu scene opens with showBuyCoins
			        // set.
			        if (priceOfSceneSelected <= Meniu_all.coins)
			        {
			        	scene.locked = false;
						Meniu_all.coins -= priceOfSceneSelected;
						writePrefs();
						Application.LoadLevel(((Scene)Staticinfo.scenes[Meniu_all.sceneSelected]).name);
						
		        	}
					else 
			        {
						print("main menu");
				        Meniu_all.meniulevel = 0;
				        Meniu_all.fromGame = true;
				        pause_game = false;
				        end_game = false;
				        Meniu_all.showBuyCoins = true;
				        writePrefs();
				        Application.LoadLevel("Meniu");
			        }
					// Unloaded on both branches after LoadLevel has been requested.
					Resources.UnloadAsset(Meniu_all.cadru_simplu);
					Resources.UnloadAsset(Meniu_all.background_75); 
					Resources.UnloadAsset(Meniu_all.selectedCarTex); 
					Resources.UnloadAsset(Meniu_all.cancel); 
					Resources.UnloadAsset(Meniu_all.single_coin); 
					Resources.UnloadAsset(Meniu_all.get_it); 
				}
				GUI.Label(new Rect(11 * screenw, Screen.height - 14.5f * screenh, 4 * screenw, 2 * screenh), Meniu_all.coins.ToString(),coinsStyle);
				GUI.DrawTexture(new Rect(10 * screenw, Screen.height - 14.5f * screenh, 1.3f*screenh ,1.3f*screenh), Meniu_all.single_coin);
	}
	
	/// <summary>
	/// Static so it can be called without a HUD instance. A counter in PlayerPrefs under "ad"
	/// alternates providers. It is read before being incremented, so a stored 0 becomes 1 and shows
	/// the even-count provider, and a stored 1 shows the other.
	/// </summary>
	public static void showAd()
	{
		int ad_count = PlayerPrefs.GetInt("ad");
		PlayerPrefs.SetInt("ad",ad_count + 1);
		
		if (ad_count % 2 == 0)
		{
			print("ChartboostAd!");
			ChartboostAndroid.cacheInterstitial("default");
			ChartboostAndroid.showInterstitial("default");
		}
		else
		{
			print("RevMobAd");
			RevMobObj.RevmobFull();
		}
	}
	
	/// <summary>
	/// Called every frame while the game-over screen is up, so prefs and best distance are
	/// rewritten each frame. Each exit button calls CarR on the child Kill component before leaving
	/// the scene.
	/// </summary>
	private void EndGame()
	{   
		writePrefs();
		setmaxdist(Mathf.Abs(levelbest));
        GUI.DrawTexture(new Rect(Screen.width / 2 - 4 * screenw, Screen.height / 2 - 7 * screenh, 8 * screenw, 13 * screenh), game_over_simplu);
		
		MeniuGUI.normal.background = try_again;
		if ( GUI.Button(new Rect(Screen.width / 2 - screenw * 3, screenh*3.2f ,screenw * 3 , screenh * 2), "",MeniuGUI))
		{
		}

		if ( GUI.Button(new Rect(Screen.width / 2 + 0.3f * screenw ,screenh * 2.6f,screenw*3.1f,1.5f * screenh),"",tryYesStyle))
		{
			mmSfx.audio.PlayOneShot(tap);
			print("yes");
			GetComponentInChildren<Kill>().CarR();
			end_game = false;
			if (Application.loadedLevelName=="Touch_Editor")
			{
				Staticinfo.editortouchreload = true;
			}
			Application.LoadLevel(Application.loadedLevel);
		}
		
		if ( GUI.Button(new Rect(Screen.width / 2 + 0.3f * screenw, screenh* 4.3f, screenw*3.1f,1.5f * screenh), "",tryNoStyle))
		{
			mmSfx.audio.PlayOneShot(tap);
			print("no");
			GetComponentInChildren<Kill>().CarR();
			end_game = false;
			Meniu_all.fromGame = true;
			Meniu_all.lastPlayedLevel = Meniu_all.sceneSelected;
			Meniu_all.meniulevel = 0;
			Application.LoadLevel("Meniu");
		}
		
		
		MeniuGUI.normal.background = create_checkpoint;
		if ( GUI.Button(new Rect(Screen.width / 2 - screenw *3.5f , screenh * 6.4f , screenw * 6.5f, screenh * 2.5f), "",MeniuGUI))
		{
			// The position is stored in fields and PlayerPrefs even when the purchase is later not
			// made.
			checkpointx = transform.position.x;
			checkpointy = transform.position.y;
			PlayerPrefs.SetFloat("checkpointx",checkpointx);
			PlayerPrefs.SetFloat("checkpointy",checkpointy);
			
			mmSfx.audio.PlayOneShot(tap);
			print("create checkpoint");
			print("buy checkpoint");
			checkpoint = true;
			// With no checkpoint bought yet in this scene load, a signed-in player buys directly.
			// Otherwise purchaseid is set to 1 and sign-in starts, so the inventory handler
			// completes the purchase afterwards. If a checkpoint was already bought, the warning
			// is shown instead.
			if (!setCheckpoint)
            {
				if (PlayGameServices.isSignedIn())
				{
					GoogleIAB.purchaseProduct("hill_climb_checkpoint_new");
				}
				else
				{
					purchaseid = 1;
					PlayGameServices.authenticate();
				}
			}
			else 
			{
				showCheckpointWarning = true;
			}
		}
		
		MeniuGUI.normal.background = make_your_car_better;
		if ( GUI.Button(new Rect(Screen.width / 2 - screenw * 3, screenh * 8.9f , screenw * 6, screenh * 2.5f), "",MeniuGUI))
		{
			mmSfx.audio.PlayOneShot(tap);
			print("make your car better");
			GetComponentInChildren<Kill>().CarR();
			Meniu_all.meniulevel = 4;
			writePrefs();
			end_game = false;
			pause_game = false;
			Application.LoadLevel("Meniu");
		}
		
		MeniuGUI.normal.background = get_a_better_car;
		if ( GUI.Button(new Rect(Screen.width / 2 - screenw * 3, screenh * 11.4f, screenw * 6, screenh * 2), "",MeniuGUI))
		{	
			mmSfx.audio.PlayOneShot(tap);
			print("get a better car");
			GetComponentInChildren<Kill>().CarR();
			Meniu_all.meniulevel = 1;
			writePrefs();
			end_game = false;
			pause_game = false;
			Application.LoadLevel("Meniu");
		}
	}
	
	/// <summary>
	/// Shown instead of the game-over screen until OK clears the flag and EndGame is drawn again.
	/// </summary>
	private void ShowCheckpointWarning()
	{
		GUI.DrawTexture(new Rect(Screen.width / 2 - 4.0f * screenw, Screen.height / 2 - 6.0f * screenh, 8.0f * screenw, 12.0f * screenh),checkpointWarning);
		MeniuGUI.normal.background = ConfirmOk;
		
		if ( GUI.Button(new Rect(screenw * 6.0f, screenh * 11.0f, screenw * 4, screenh * 2), "",MeniuGUI))
		{
			mmSfx.audio.PlayOneShot(tap);
			showCheckpointWarning = false;
		}
	}
	
	
	private void BuyCheckPoint()
	{
		GUI.DrawTexture(new Rect(screenw * 4, screenh * 2, screenw * 8, screenh * 12), MeniuCheckpoint);
 		
		MeniuGUI.normal.background = MeniuYes;
		if ( GUI.Button(new Rect(screenw * 5, screenh * 9, screenw * 6, screenh * 2), "",MeniuGUI))
		{
			mmSfx.audio.PlayOneShot(tap);
			print("main menu");
			print("BUY point");
		}

		MeniuGUI.normal.background = MeniuNo;
		if ( GUI.Button(new Rect(screenw * 5, screenh * 11.5f , screenw * 6, screenh * 2), "",MeniuGUI))
			{
				checkpoint = false;
			}
	}
	
	/// <summary>
	/// Displays checkpointx; OK reloads the current scene.
	/// </summary>
	private void ConfirmCheckPoint()
	{
		GUI.DrawTexture(new Rect(screenw * 4, screenh * 2, screenw * 8, screenh * 12), ConfirmCheckpoint);
		GUI.Label(new Rect(screenw * 5, screenh * 4, screenw * 6, screenh * 8),"Checkpoint was created \n on the " + checkpointx.ToString("00.00") + " meters",distanceStyle);
		
		MeniuGUI.normal.background = ConfirmOk;
		
		if ( GUI.Button(new Rect(screenw * 6, screenh * 11, screenw * 4, screenh * 2), "",MeniuGUI))
		{
			mmSfx.audio.PlayOneShot(tap);
			GetComponentInChildren<Kill>().CarR();
			
			if (Application.loadedLevelName == "Touch_Editor")
			{
				Staticinfo.editortouchreload = true;
			}
			
			end_game = false;
			Application.LoadLevel(Application.loadedLevel);
		}
	}
	
	 
	/// <summary>
	/// Starts at -100, the angle Update computes for zero speed.
	/// </summary>
	private float rot = -100.0f;
	
	/// <summary>
	/// Converts stored metres into a level index with integer division: 500 gives 3, and 1250 gives
	/// 6 + 350 / 200 = 7. The two branches meet at 900, which gives 6 either way.
	/// </summary>
	private int getmaxlevel()
	{
		int maxdist = readmaxdist();
		
		int i = 0;
		if (maxdist <= 900)	
			i = maxdist / 150;
		else
			i = 6 + (maxdist - 900) / 200;
		return i;
	}
	/// <summary>
	/// Computes the level from the furthest distance, not the current one. Coins are granted once
	/// per new level; if several levels are passed in one frame, only the final level's prize is
	/// paid.
	/// </summary>
	private void checklevel()
	{
		int i = Mathf.FloorToInt(Mathf.Abs(Pozitie_max - Pozitie_start));
		int level;
		if (i <= 900)
		{ 
			level = i / 150;
		}
		else{
			level = 6 + (i - 900) / 200;
		}
		
		if (oldlevel < level)
		{
			LevelUp = "  Level " + level + "\nCompleted!";
			ShowLevelUp = true;
			StartCoroutine(ShowNextLevel());
			Meniu_all.coins += getcoins(level);
			oldlevel = level;
		}
		
	}
	
	private void ShowMessage(string textinfo)
	{
		Object o = Resources.Load("Prefabs/floatingText");
		GameObject prefabInstance = Instantiate(o, Vector3.zero, Quaternion.identity) as GameObject;
		prefabInstance.SendMessage("Display", textinfo );
		
	}
	private string LevelUp = string.Empty;
	
	/// <summary>
	/// Hides the completion banner after 2.5 seconds of scaled time.
	/// </summary>
	private IEnumerator ShowNextLevel()
	{
		yield return new WaitForSeconds(2.5f);
		ShowLevelUp = false;
	}
	/// <summary>
	/// The key joins the scene name, "max" and the car name, so each scene and car pair has its own
	/// best. Writing without a comparison keeps the best intact, because callers pass levelbest,
	/// which starts from the stored value and only rises.
	/// </summary>
	private void setmaxdist(int dist)
	{
		string key = Application.loadedLevelName + "max" + CarScript.numeMasina;
		PlayerPrefs.SetInt(key, dist);
	}
	
	private int readmaxdist()
	{
		string key = Application.loadedLevelName + "max" + CarScript.numeMasina;
		return PlayerPrefs.GetInt(key, 0);
	}
	/// <summary>
	/// The index is the distance level: 4 gives 150, 9 gives 250, and levels outside 0 to 9 give 0
	/// coins.
	/// </summary>
	private int getcoins(int _index)
	{
		int[] prizes = new int[] {100,100,100,150,150,150,200,200,250,250};
		
		if (_index >= 0 && _index < prizes.Length)
			return prizes[_index];
		else
		{
			print("Shouldn't get in here...");
		} 
		return 0;
	}
	
	/// <summary>
	/// Serialises all progress into one PlayerPrefs string: coins@sound@music@cars@scenes. For
	/// example, 1200 coins with sound False and music True begins "1200@False@True@".
	/// </summary>
	public static void writePrefs()
	{
		string strPrefs = string.Empty;

		strPrefs += Meniu_all.coins.ToString();
		strPrefs += "@";
		strPrefs += Meniu_all.sound.ToString();
		strPrefs += "@";
		strPrefs += Meniu_all.music.ToString();
		strPrefs += "@";

		int j = 0, k = 0;
		foreach (Car carTemp in Staticinfo.cars)
		{
			// Each car record is index$locked$ followed by upgrade pairs index&level joined by
			// '%'. A '#' follows a record while its position is below the last index of
			// Meniu_all.cars.
			strPrefs += carTemp.index.ToString() + "$" + carTemp.locked.ToString() + "$";

			k = 0;
			foreach (Upgrade upgradeTemp in carTemp.upgrades)
			{
				strPrefs += upgradeTemp.index + "&" + upgradeTemp.level;
				if (k < carTemp.upgrades.Count - 1)
					strPrefs += "%";
				k++;
			}
			if (j < Meniu_all.cars.Count - 1)
				strPrefs += "#";
			j++;

		}

		strPrefs += "@";

		j = 0;
		foreach (Scene sceneTemp in Staticinfo.scenes)
		{
			// Each scene record is index$locked$ followed by levels written as index&locked&cost,
			// joined by '%'. No '@' follows the scene section.
			strPrefs += sceneTemp.index.ToString() + "$" + sceneTemp.locked.ToString() + "$";

			k = 0;
			foreach (Level levelTemp in sceneTemp.levels)
			{
				strPrefs += levelTemp.index + "&" + levelTemp.locked + "&" + levelTemp.cost;
				if (k < sceneTemp.levels.Count - 1)
					strPrefs += "%";
				k++;
			}
			if (j < Meniu_all.scenes.Count - 1)
				strPrefs += "#";
			j++;
		}
		PlayerPrefs.SetString("preferences", strPrefs);
	}	
	
	/// <summary>
	/// Maps the scene name to a leaderboard id; any scene name not listed submits nothing.
	/// </summary>
	private void ReportScore(long score, string leaderboardID) {
		switch(leaderboardID)
        { 
			case "Mountain":
				Debug.Log("LeaderBoardMountain");
				PlayGameServices.submitScore("LEADERBOARD_ID_MOUNTAIN", score);
				break;
			case "Moon":	
				PlayGameServices.submitScore("LEADERBOARD_ID_MOON", score);
				
				break;
			case "City":	
				PlayGameServices.submitScore("LEADERBOARD_ID_CITY", score);
				break;
			case "Snow":	
				PlayGameServices.submitScore("LEADERBOARD_ID_SNOW", score);
				break;
			case "Desert":	
				
				PlayGameServices.submitScore("LEADERBOARD_ID_DESERT", score);
				break;
			case "Forest":	
				PlayGameServices.submitScore("LEADERBOARD_ID_FOREST", score);
				break;
			
			case "Mars":	
				PlayGameServices.submitScore("LEADERBOARD_ID_MARS", score);
				break;
		}
	}
}
