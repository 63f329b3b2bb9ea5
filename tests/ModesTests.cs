/*
 * Runs two-player setup, the editor-loaded track and the touch-driven 3D car through the test Host
 * and checks what each one builds, draws and sends. Networked and Track are the shared helpers:
 * Networked resets the game, picks the server or client role, starts the Mountain world,
 * optionally delivers a map over LevelSetup and returns the tagged car after a short run. Track
 * lists the root track pieces by name and x position, so two builds can be compared. The flip
 * tests set a private field by reflection and fake takeoff and landing with collision messages
 * instead of flying.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Multiplayer, the editor track and the 3D car.
public class ModesTests
{
	/// <summary>
	/// Both role flags are set, opposite to each other, before World.Start; a given map is
	/// delivered from player 0, as the server's LevelSetup call would send it.
	/// </summary>
	static GameObject Networked(bool server, string map = null)
	{
		Play.Fresh();
		Network.isServer = server;
		Network.isClient = !server;
		Assert.Null(World.Start("Mountain", 0));
		if (map != null)
			Host.DeliverRPC("LevelSetup", Host.Player(0), map);
		Host.Run(0.04f);
		return GameObject.FindGameObjectWithTag("Car");
	}

	static List<string> Track()
	{
		// Only pieces without a parent count, so parts nested in a piece are not listed twice, and
		// x is rounded to two decimals so two builds compare as plain strings.
		return Host.Objects.Where(g => g.name.StartsWith("Piesa_") && g.transform.parent == null)
			.Select(g => g.name + "@" + g.transform.position.x.ToString("0.00")).ToList();
	}

	[Fact]
	public void TheServerWaitsForAnOpponentSendsItTheMapAndClearsUpAfterIt()
	{
		GameObject car = Networked(true);
		Assert.Equal("CAR_Police", car.name);
		Assert.Equal(-19.84f, car.transform.position.x, 2);
		string map = PlayerPrefs.GetString("RandomGen");
		Assert.StartsWith("Lumea1#26#-1#2#2#", map);
		// After its first two '#' fields, the saved map must name the built pieces in order, with
		// START and END written as -1; for example, a Piesa_2(Clone) piece must appear as "2".
		Assert.Equal(Track().Select(p => p.Split('@')[0].Replace("Piesa_", "").Replace("(Clone)", "")).Select(n => n == "START" || n == "END" ? "-1" : n), map.Split('#').Skip(2));
		// With no opponent, the car must not move even with up held, and the waiting message
		// shows.
		Play.Hold("up", 1);
		Assert.Equal(-19.84f, car.transform.position.x, 2);
		Assert.True(Play.Shows("You don't have an opponent. wait"));

		NetworkPlayer client = Host.Player(1);
		Host.Connect(client);
		// Joining is simulated here: the client's car appears remotely and the client sends its
		// name, which must make the server send the same map to player 1 and record "Ann".
		Host.RemoteInstantiate(client, "CAR_Jeep(Clone)", new Vector3(-19.8f, 26, -8));
		Host.DeliverRPC("TellOurName", client, "Ann");
		Assert.Contains("to 1 LevelSetup(" + map + ")", Host.sent);
		MultiplayerSetup setup = GameObject.Find("Multiplayer").GetComponent<MultiplayerSetup>();
		Assert.Equal("Ann", ((MultiplayerSetup.FPSPlayerNode)setup.playerList[0]).playerName);
		Play.Hold("up", 1);
		Assert.True(car.transform.position.x > -19);
		Assert.True(Play.Shows("You have an opponent. play"));

		// One frame after the disconnect, the client's car and player entry must be gone while the
		// server's own car stays.
		Host.Disconnect(client);
		Host.Frame();
		Assert.Null(GameObject.Find("CAR_Jeep(Clone)"));
		Assert.Empty(setup.playerList);
		Assert.NotNull(GameObject.Find("CAR_Police"));
	}

	[Fact]
	public void TheClientBuildsTheServersTrackAndTellsItsName()
	{
		Networked(true);
		List<string> served = Track();
		string map = PlayerPrefs.GetString("RandomGen");

		// The client receives the server's saved map and must lay the same pieces at the same
		// positions.
		GameObject car = Networked(false, map);
		Assert.Equal(served, Track());
		Assert.Equal("CAR_Jeep", car.name);
		Assert.True(Play.Shows("You have an opponent. play"));
		Host.ConnectedToServer();
		Assert.Contains("Server TellOurName(Player)", Host.sent);
	}

	[Theory]
	[InlineData("Lumea1#2#-1#-1", 2)]
	[InlineData("Lumea1#40#-1#-1", 0)]
	[InlineData("Lumea1", 0)]
	public void AClientMapWithNoPiecesOrAWrongSizeBuildsNoMore(string map, int pieces)
	{
		// The client builds exactly the expected count: two pieces for the first map, and none for
		// the other two.
		Networked(false, map);
		Assert.Equal(pieces, Track().Count);
	}

	[Fact]
	public void TheEditorTrackIsReadBuiltAndTheCameraStartsOnTheTestCar()
	{
		Play.Menu();
		PlayerPrefs.SetString("Nivel", "Lumea1#5#-1#0#4#22#-1");
		Application.LoadLevel("Teren_LoadEditor");
		Host.Run(0.06f);
		List<string> track = Track();
		// Each number in the editor string is built as the piece one higher, and each -1 as START
		// or END; so 0 becomes Piesa_1, 4 becomes Piesa_5 and 22 becomes Piesa_23.
		Assert.Equal(new[] { "Piesa_START(Clone)", "Piesa_1(Clone)", "Piesa_5(Clone)", "Piesa_23(Clone)", "Piesa_END(Clone)" }, track.Select(p => p.Split('@')[0]));
		Assert.Equal("Piesa_5(Clone)@45.96", track[2]);
		GameObject car = GameObject.FindGameObjectWithTag("Car");
		Assert.Equal(-24.66f, car.transform.position.x, 2);
		GameObject camera = GameObject.Find("Main Camera");
		CamScript follow = camera.GetComponent<CamScript>();
		Assert.Same(car, follow.MX);
		Assert.True(follow.enabled);

		float x = camera.transform.position.x;
		// A drag of -4 pixels in x over 0.1 s must move the camera 20 units in +x.
		Host.touches.Add(new Touch { position = new Vector2(800, 300), deltaPosition = new Vector2(-4, 0) });
		Host.Run(0.1f);
		Assert.Equal(x + 20, camera.transform.position.x, 2);
	}

	[Fact]
	public void The3DCarDrivesByTouchIsCappedAndTimesTheFinish()
	{
		GameObject car = Play.Start(threeD: true);
		CarScript3D drive = car.GetComponent<CarScript3D>();
		Assert.False(car.GetComponent<CarScript>().enabled);
		// A touch at x 800 must set move to 1 and drive forward; later, a touch at x 100 must turn
		// velocity.x negative.
		Host.touches.Add(new Touch { position = new Vector2(800, 300) });
		Host.Run(3);
		Assert.Equal(1, drive.move);
		Assert.True(car.transform.position.x > 20);
		Assert.True(drive.CurrentGear > 0);
		Host.Run(3);
		// After six seconds of driving, velocity.x must sit between 12 and 13.5, the cap the test
		// name refers to.
		Assert.InRange(car.rigidbody.velocity.x, 12, 13.5f);
		Host.touches[0] = new Touch { position = new Vector2(100, 300) };
		Host.Run(4);
		Assert.True(car.rigidbody.velocity.x < 0);

		GameObject end = Host.Objects.First(g => g.name == "Piesa_END(Clone)");
		// Placing the car just before the END piece and driving on must complete the run, with
		// Stats.CurrentTime recorded within the last tenth of a second.
		car.transform.position = end.transform.position + new Vector3(-1, 1.1f, 2);
		car.rigidbody.velocity = Vector3.zero;
		Host.touches[0] = new Touch { position = new Vector2(800, 300) };
		Host.Run(1);
		Assert.True(HUD_car.complete);
		Assert.InRange(Stats.CurrentTime, Time.time - 0.1f, Time.time);
	}

	[Fact]
	public void TiltFlipsThe3DCarAndTheFlipIsScoredOnLanding()
	{
		GameObject car = Play.Start(threeD: true);
		car.transform.position += new Vector3(0, 26, 0);
		// Tilt along y must drive force to 1; the tilt is then cleared, and up to 300 frames run
		// until a flip label appears.
		Input.acceleration = new Vector3(0, 1, 0);
		Host.Run(2);
		Assert.Equal(1, car.GetComponent<CarScript3D>().force);
		Input.acceleration = Vector3.zero;
		for (int i = 0; i < 300 && !Play.Shows(" flip"); i++)
			Host.Frame();
		Assert.Contains(Host.drawn, d => d.kind == "label" && d.text.Contains(" flip"));
	}

	[Theory]
	[InlineData(100, null)]
	[InlineData(200, "Decent flip200")]
	[InlineData(280, "Good flip364")]
	[InlineData(320, "Great flip512")]
	[InlineData(400, "Awesome flip800")]
	[InlineData(0, null, 30)]
	public void TheFlipScoreStepsWithTheTurn(float turn, string message, float pitchAtTakeOff = 0)
	{
		GameObject car = Play.Start(threeD: true);
		// flipRotation is private, so reflection sets the accumulated turn directly; the two
		// collision messages then play the part of takeoff and landing on terrain.
		typeof(CarScript3D).GetField("flipRotation", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(car.GetComponent<CarScript3D>(), turn);
		car.transform.Rotate(Vector3.right, pitchAtTakeOff);
		car.SendMessage("OnCollisionExit", null);
		car.SendMessage("OnCollisionEnter", new Collision { collider = Host.Objects.First(g => g.tag == "Teren").collider });
		Host.Frame();
		// The cases trace the score as turn times a step factor: 200 gives 200, 280 gives 364
		// (x1.3), 320 gives 512 (x1.6) and 400 gives 800 (x2). A turn of 100, or landing pitched
		// 30 degrees with no turn, shows nothing.
		Assert.Equal(message, Host.drawn.Where(d => d.text != null && d.text.Contains("flip")).Select(d => d.text).FirstOrDefault());
	}
}
