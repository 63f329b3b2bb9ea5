// The start: does Unity's part for the game's scripts. It builds the scenes and prefabs, loads the menu
// and then the world, and plays it from commands on standard input, printing a status line after each.
//   dotnet run --project play -- [WORLD] [CAR] [--server | --client MAP | --editor MAP] [--3d]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Counts how many entries of Host.sent Status has already printed, so each sent message is
	/// printed once across every status line.
	/// </summary>
	static int sentShown;

	static int Main(string[] args)
	{
		// Makes any parsing or formatting that names no culture read and write numbers with a '.'
		// on every machine.
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		List<string> words = args.ToList();
		// The two value options are taken out first, each with the word after it, so that words[0]
		// and words[1] are left as WORLD and CAR. For example, "City 2 --client X" leaves [City,
		// 2].
		string client = Option(words, "--client"), editor = Option(words, "--editor");
		Network.isServer = words.Remove("--server");
		Network.isClient = client != null;
		// Removing "--3d" both reads the flag and keeps it out of the positional words.
		World.Register(words.Remove("--3d"));
		string world = words.Count > 0 ? words[0] : "Mountain";
		int car = words.Count > 1 ? int.Parse(words[1]) : 0;

		// In editor mode the menu path always enters Mountain, whatever WORLD says, and then
		// switches to the editor scene below. A refusal leaves the process with exit code 1.
		string refused = World.Start(editor != null ? "Mountain" : world, car);
		if (refused != null)
		{
			Console.WriteLine(refused);
			return 1;
		}
		if (editor != null)
		{
			// The map name is stored under "Nivel" before the editor scene loads.
			PlayerPrefs.SetString("Nivel", editor);
			Application.LoadLevel("Teren_LoadEditor");
			Host.Frame();
		}
		if (client != null)
		{
			// In client mode the "LevelSetup" RPC is delivered with player 0 and the map name, and
			// then the connected-to-server callback runs.
			Host.DeliverRPC("LevelSetup", Host.Player(0), client);
			Host.ConnectedToServer();
		}
		Host.Frame();
		// The track layout is printed only when networking or the editor is in use.
		if (Network.isServer || Network.isClient || editor != null) Track();
		Status();

		string line;
		// End of input ends the loop like "quit", and Main returns 0 in both cases.
		while ((line = Console.ReadLine()) != null)
		{
			string[] c = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines print neither the usage text nor a status line.
			if (c.Length == 0) continue;
			if (c[0] == "quit") break;
			// An unknown command, or one with too few words, prints this list. A status line
			// follows either way.
			if (!Command(c)) Console.WriteLine("commands: up S, down S, wait S, tilt Y S, drag DX DY S, tap NAME, tap X Y, screen, connect, disconnect, quit");
			Status();
		}
		return 0;
	}

	/// <summary>
	/// Returns the word after the given name and removes both from the list. A name that is absent,
	/// or that is the last word, gives null; a trailing flag stays in the list.
	/// </summary>
	static string Option(List<string> words, string name)
	{
		int i = words.IndexOf(name);
		if (i < 0 || i + 1 >= words.Count) return null;
		string value = words[i + 1];
		words.RemoveRange(i, 2);
		return value;
	}

	/// <summary>
	/// A malformed number makes float.Parse throw, and nothing in Command catches it.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// Holds a key and a touch on that half of the screen (touches count from the bottom left).
	static void Hold(string key, float x, float seconds)
	{
		Host.keys.Add(key);
		Host.touches.Add(new Touch { position = new Vector2(x, Screen.height / 2) });
		Host.Run(seconds);
		// Clears every key and touch, not only the ones added here, once the run is over.
		Host.keys.Clear();
		Host.touches.Clear();
	}

	static bool Command(string[] c)
	{
		float x, y;
		// Sets the minimum word count: drag 4, tilt 3, up, down and wait 2, anything else 1. A
		// bare "up" has 1 word, which is less than 2, so it returns false and the usage line is
		// printed.
		if (c.Length < (c[0] == "drag" ? 4 : c[0] == "tilt" ? 3 : c[0] == "up" || c[0] == "down" || c[0] == "wait" ? 2 : 1)) return false;
		switch (c[0])
		{
			// "up" presses at three quarters of the screen width (the right half) and "down" at
			// one quarter (the left half).
			case "up": Hold("up", Screen.width * 0.75f, F(c[1])); return true;
			case "down": Hold("down", Screen.width * 0.25f, F(c[1])); return true;
			case "wait": Host.Run(F(c[1])); return true;
			case "tilt":
				// Only the y axis of the accelerometer is set, and it goes back to zero after the
				// run.
				Input.acceleration = new Vector3(0, F(c[1]), 0);
				Host.Run(F(c[2]));
				Input.acceleration = Vector3.zero;
				return true;
			case "drag":
				// One touch in the right half carries the given delta for the whole run.
				Host.touches.Add(new Touch { position = new Vector2(Screen.width * 0.75f, Screen.height / 2), deltaPosition = new Vector2(F(c[1]), F(c[2])) });
				Host.Run(F(c[3]));
				Host.touches.Clear();
				return true;
			case "tap":
				// Two numeric words are taken as screen coordinates. Anything else is joined into
				// one button name, so "tap pause icon" looks for "pause icon".
				if (c.Length == 3 && float.TryParse(c[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(c[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) Host.Tap(new Vector2(x, y));
				else if (!Host.Tap(string.Join(" ", c.Skip(1)))) Console.WriteLine("no button " + string.Join(" ", c.Skip(1)) + " on the screen");
				// A 0.04 second run follows every tap, whether or not it hit a button.
				Host.Run(0.04f);
				return true;
			case "screen":
				foreach (Drawn d in Host.drawn) Console.WriteLine("  " + d);
				return true;
			case "connect":
				// Player 1 joins: it is connected, a remote Jeep is placed at a fixed point, the
				// player announces the name "Player", and one frame runs.
				Host.Connect(Host.Player(1));
				Host.RemoteInstantiate(Host.Player(1), "CAR_Jeep(Clone)", new Vector3(-19.8365f, 25.89598f, -8f));
				Host.DeliverRPC("TellOurName", Host.Player(1), "Player");
				Host.Frame();
				return true;
			case "disconnect":
				Host.Disconnect(Host.Player(1));
				Host.Frame();
				return true;
		}
		return false;
	}

	// The pieces of the track in order, with where each starts.
	static void Track()
	{
		Console.WriteLine("track " + string.Join(" ", Host.Objects.Where(g => g.name.StartsWith("Piesa_") && g.transform.parent == null)
			.Select(g => string.Format(CultureInfo.InvariantCulture, "{0}@{1:0.00}", g.name.Replace("(Clone)", ""), g.transform.position.x))));
	}

	static void Status()
	{
		// Prints only the sent messages added since the previous status line.
		for (; sentShown < Host.sent.Count; sentShown++) Console.WriteLine("sent " + Host.sent[sentShown]);
		GameObject car = GameObject.FindGameObjectWithTag("Car");
		HUD_car hud = car == null ? null : car.GetComponent<HUD_car>();
		// The first matching state wins: no car, then world complete, game over, paused, in the
		// air, and driving.
		string state = hud == null ? "no car" : HUD_car.complete ? "world complete" : HUD_car.end_game ? "game over" : hud.pause_game ? "paused" : DataStatic.isonair ? "in the air" : "driving";
		string labels = string.Join(" | ", Host.drawn.Where(d => d.kind == "label").Select(d => d.text.Replace("\n", " ")));
		GameObject camera = GameObject.Find("Main Camera");
		// A missing car or camera reports x as 0. Fuel is printed with no decimals.
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} x={1:0.0} camera={2:0.0} | {3} | level={4} coins={5} fuel={6:0} | {7}",
			Application.loadedLevelName, car == null ? 0 : car.transform.position.x, camera == null ? 0 : camera.transform.position.x,
			labels, hud == null ? 0 : hud.lvlcurent, Meniu_all.coins, CarScript.fuel, state));
	}
}
