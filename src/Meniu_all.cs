/*
 * Holds menu-wide game state in static fields and, on Start, builds the car and scene lists and
 * stores them in Staticinfo when it has no car list yet. Level is a plain record whose name is its
 * index as text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;

public class Level
{
    public int index;
    public int cost;
    public string name;
    public bool locked;

    public Level (int _index, bool _locked, int _cost)
    {
        index = _index;
        name = _index.ToString ();
        locked = _locked;
        cost = _cost;
    }
}

public class Meniu_all:MonoBehaviour
{
	public static bool sound;
	public static bool music;
	public static int coins;
	public static int carSelected;
	public static int sceneSelected;
	public static int lastPlayedLevel;
	public static int meniulevel;
	public static int PosVeh;
	public static bool fromGame;
	public static bool showBuyCoins;
	public static float textsPosX;
	public static ArrayList cars;
	public static ArrayList scenes;

	public static Texture2D background_75;
	public static Texture2D cadru_simplu;
	public static Texture selectedCarTex;
	public static Texture2D cancel;
	public static Texture2D single_coin;
	public static Texture2D get_it;

	void Start ()
	{
		// Seeding runs only when Staticinfo returns no car list, so lists already stored there are
		// left alone.
		if (Staticinfo.getCars() == null)
		{
			cars = new ArrayList();
			// Ten cars, indexes 0 to 9; the second argument is true for every index except 0.
			for (int i = 0; i < 10; i++)
			{
				// the upgrades at level 0, as Car.zeroUpgrades makes them
				cars.Add(new Car(i, i != 0, new Car(i, true, string.Empty).upgrades));
			}
			cars.Add(new Car(-2, true, new Car(-2, true, string.Empty).upgrades));

			scenes = new ArrayList();
			// Seven scenes, indexes 0 to 6, each with an empty list, then one more with index -2.
			for (int i = 0; i < 7; i++)
			{
				scenes.Add(new Scene(i, i != 0, new ArrayList()));
			}
			scenes.Add(new Scene(-2, true, new ArrayList()));

			Staticinfo.setCars(cars);
			Staticinfo.setScenes(scenes);
		}
	}
}
