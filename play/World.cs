// Unity's part of the game: the scenes and prefabs that the scripts expect, which Unity keeps as data,
// built here in code once, and the way into a world through the menu scene. The tests use the same.
using System;
using UnityEngine;

public static class World
{
	/// <summary>
	/// The position in this array is the world index used by Staticinfo.getScene and
	/// Meniu_all.sceneSelected, so Mountain is 0 and Mars is 6.
	/// </summary>
	public static readonly string[] Worlds = { "Mountain", "City", "Snow", "Desert", "Moon", "Forest", "Mars" };
	/// <summary>
	/// Each numbered piece is this long, so its Point_A lies 40.96 along x.
	/// </summary>
	const float PieceLength = 40.96f;

	// Registers every prefab and scene; with threeD the cars drive with CarScript3D.
	public static void Register(bool threeD)
	{
		// Sets how far each piece drops, checked in order: a multiple of 5 drops 20, a multiple of
		// 4 drops 8, a multiple of 9 drops 4, and the rest drop 0. So 20 gives 20, 12 gives 8, 18
		// gives 4 and 1 gives 0.
		GameObject[] pieces = new GameObject[23];
		for (int k = 1; k <= 23; k++)
			pieces[k - 1] = Piece("Piesa_" + k, PieceLength, k % 5 == 0 ? 20 : k % 4 == 0 ? 8 : k % 9 == 0 ? 4 : 0, Vector3.zero, false);
		GameObject start = Piece("Piesa_START", 45, 0, new Vector3(-40, 27.9f, 0), false);
		GameObject end = Piece("Piesa_END", 80, 0, Vector3.zero, true);

		// Ten car prefabs, for indices 0 to 9, the same range that Start accepts.
		for (int i = 0; i < 10; i++)
			CarPrefab(Car.pathToInstantiate(i), threeD);
		Host.Prefab("Prefabs/Coin_-1", coin => Trigger(coin, new Vector3(1.5f, 1.5f, 6)).gameObject.AddComponent<Coins>());
		Host.Prefab("Prefabs/Fuel", can => Trigger(can, new Vector3(2, 4, 6)).gameObject.AddComponent<Fuel>());
		Host.Prefab("Prefabs/floatingText", text => text.AddComponent<FloatingText>());
		Host.Prefab("RevMobObj", ads => ads.AddComponent<RevMobObj>());

		Host.Scene("Meniu", () => new GameObject("Meniu").AddComponent<Meniu_all>());
		// Every world builds the same scene and differs only by name.
		foreach (string name in Worlds)
			Host.Scene(name, () =>
			{
				Camera(false);
				new GameObject("DataStatic").AddComponent<DataStatic>();
				Teren teren = new GameObject("Teren").AddComponent<Teren>();
				teren.piese = 25;
				teren.Piese_teren_prefab = pieces;
				teren.Piesa_Start = start;
				teren.Piesa_End = end;
				// The network roles must be set before a world loads, because this object is added
				// only when one of them is on.
				if (Network.isServer || Network.isClient)
				{
					GameObject multiplayer = new GameObject("Multiplayer");
					multiplayer.AddComponent<NetworkView>();
					multiplayer.AddComponent<MultiplayerSetup>().playerName = "Player";
				}
			});
		Host.Scene("Teren_LoadEditor", () =>
		{
			// The editor scene has no Teren. The camera carries EditorLoad with the same pieces,
			// and car 0 serves as its test car.
			EditorLoad editor = Camera(true).AddComponent<EditorLoad>();
			editor.piese = 25;
			editor.Piese_teren_prefab = pieces;
			editor.Piesa_Start = start;
			editor.Piesa_End = end;
			editor.TestCar = (GameObject)Resources.Load(Car.pathToInstantiate(0));
		});
	}

	// Loads the menu, which makes the cars and worlds, then the world with the car, as the menu would:
	// a locked world or car is refused. Returns why, or null once the world is loaded.
	public static string Start(string world, int car)
	{
		Application.LoadLevel("Meniu");
		// Two frames of the menu run before the checks below read Staticinfo.
		Host.Frame();
		Host.Frame();
		int index = Array.IndexOf(Worlds, world);
		// The checks come after the menu has loaded, so on refusal the menu stays as the loaded
		// level.
		if (index < 0 || car < 0 || car > 9)
			return "no world " + world + " or car " + car;
		if (Staticinfo.getScene(index).locked || Staticinfo.getCar(car).locked)
			return world + " or car " + car + " is locked: unlock it in the game first";
		// The choice goes into the menu's static selection before the world scene loads.
		Meniu_all.sceneSelected = index;
		Meniu_all.carSelected = car;
		Application.LoadLevel(world);
		Host.Frame();
		return null;
	}

	static GameObject Camera(bool editor)
	{
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		CamScript follow = camera.AddComponent<CamScript>();
		// Layer2 gets 8 material slots, so index 7 is its last slot. Cer gets one.
		follow.Layer2 = Backdrop("Layer2", 8);
		follow.Cer = Backdrop("Cer", 1);
		follow.Mat_0 = new Material();
		follow.Mat_1 = new Material();
		follow.Mat_2 = new Material();
		follow.Mat_3 = new Material();
		return camera;
	}

	static GameObject Backdrop(string name, int materials)
	{
		GameObject backdrop = new GameObject(name);
		Renderer renderer = backdrop.AddComponent<Renderer>();
		renderer.materials = new Material[materials];
		for (int i = 0; i < materials; i++)
			renderer.materials[i] = new Material();
		return backdrop;
	}

	// A piece of track: ground whose top is at the piece's origin, Point_A where the next one starts,
	// and on the end piece the Finish trigger.
	static GameObject Piece(string name, float length, float drop, Vector3 position, bool finish)
	{
		// Builds the prefab under "Pieces/" plus the name. Piesa_START keeps its fixed position of
		// (-40, 27.9, 0).
		return Host.Prefab("Pieces/" + name, piece =>
		{
			piece.tag = "Teren";
			piece.transform.position = position;
			BoxCollider ground = piece.AddComponent<BoxCollider>();
			// The box spans x 0 to length and y -10 to 0, so the ground's top lies exactly at the
			// piece's origin.
			ground.center = new Vector3(length / 2, -5, 0);
			ground.size = new Vector3(length, 10, 30);
			// Point_A sits one length ahead and drop lower, so a piece with drop 20 puts the next
			// one 20 lower.
			Child(piece, "Point_A", new Vector3(length, -drop, 0));
			if (finish)
				Trigger(Child(piece, "Finish", new Vector3(4, 10, 0)), new Vector3(2, 40, 30));
		});
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject child = new GameObject(name);
		// The parent is set before localPosition, so the position is relative to the parent.
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}

	static BoxCollider Trigger(GameObject owner, Vector3 size)
	{
		BoxCollider box = owner.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		return box;
	}

	static WheelCollider Wheel(GameObject car, string name, float side, float along)
	{
		// Each wheel hangs 0.8 below the car's centre.
		WheelCollider wheel = Child(car, name, new Vector3(side, -0.8f, along)).AddComponent<WheelCollider>();
		wheel.radius = 0.3f;
		wheel.suspensionDistance = 0.2f;
		return wheel;
	}

	// A car as Car.pathToInstantiate names it; its forward (local z) points along the track.
	static void CarPrefab(string path, bool threeD)
	{
		Host.Prefab(path, car =>
		{
			car.tag = "Car";
			// Cars built for CarScript3D weigh 100. The others weigh 1000.
			car.AddComponent<Rigidbody>().mass = threeD ? 100 : 1000;
			car.AddComponent<BoxCollider>().size = new Vector3(4, 1.2f, 2);
			car.AddComponent<AudioSource>();
			CarScript script = car.AddComponent<CarScript>();
			script.Mass = Child(car, "Mass", new Vector3(0, -0.3f, 0));
			script.FrontLeftWheel = Wheel(car, "FL", -0.8f, 1.4f);
			script.FrontRightWheel = Wheel(car, "FR", 0.8f, 1.4f);
			script.BackLeftWheel = Wheel(car, "BL", -0.8f, -1.4f);
			script.BackRightWheel = Wheel(car, "BR", 0.8f, -1.4f);
			// The wheels are in the order front left, front right, back left, back right.
			script.wheelcoliders = new WheelCollider[] { script.FrontLeftWheel, script.FrontRightWheel, script.BackLeftWheel, script.BackRightWheel };
			script.forcePointFront = Child(car, "ForcePointFront", new Vector3(0, 0, 1.5f));
			script.forcePointBack = Child(car, "ForcePointBack", new Vector3(0, 0, -1.5f));
			script.GearRatio = new float[] { 1.3f, 1.4f, 1.5f, 1.6f };
			script.FrontP = Child(car, "FrontP", new Vector3(0, -1, 1.4f)).AddComponent<ParticleSystem>();
			script.BackP = Child(car, "BackP", new Vector3(0, -1, -1.4f)).AddComponent<ParticleSystem>();
			script.Head = Child(car, "Head", new Vector3(0, 0.9f, -0.3f));
			script.Head.AddComponent<Kill>();
			car.AddComponent<HUD_car>();
			car.AddComponent<Wheel_All>();
			// The body box reaches down to -0.6, and this thin trigger spans -1.35 to -1.05, just
			// below the body.
			GameObject safe = Trigger(Child(car, "Safe", new Vector3(0, -1.2f, 0)), new Vector3(3.6f, 0.3f, 2)).gameObject;
			safe.AddComponent<Safe>().RBody = car;
			if (threeD)
			{
				// CarScript stays on the car but disabled. CarScript3D reuses its wheels, force
				// points and Mass child, and gets seven gear ratios instead of four.
				script.enabled = false;
				CarScript3D drive = car.AddComponent<CarScript3D>();
				drive.FrontLeftWheel = script.FrontLeftWheel;
				drive.FrontRightWheel = script.FrontRightWheel;
				drive.BackLeftWheel = script.BackLeftWheel;
				drive.BackRightWheel = script.BackRightWheel;
				drive.forcePointFront = script.forcePointFront;
				drive.forcePointBack = script.forcePointBack;
				drive.centerOfMass = script.Mass;
				drive.GearRatio = new float[] { 6, 5.5f, 5, 4.5f, 4, 3.5f, 3 };
			}
		});
	}
}
