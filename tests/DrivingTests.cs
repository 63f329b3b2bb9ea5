/*
 * Checks that starting a world builds a chained track and places the chosen car, that gravity and
 * backdrops follow the world, that locked choices are refused, and that keys and touches drive,
 * brake, shift and feed the HUD. Each fact sets up through Play or World.Start, then drives the
 * game with Host.keys, Host.touches, Host.Frame and Host.Run. It then asserts on scene objects and
 * on static game state such as Physics.gravity, Meniu_all.coins and CarScript.fuel.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The world start, driving and the HUD.
public class DrivingTests
{
	/// <summary>
	/// Only top-level objects count, so the Point_A and Finish children are left out.
	/// </summary>
	static List<GameObject> Pieces()
	{
		return Host.Objects.Where(g => g.name.StartsWith("Piesa_") && g.transform.parent == null).ToList();
	}

	[Fact]
	public void WorldStartBuildsTheTrackAndPlacesTheSelectedCar()
	{
		GameObject car = Play.Start("Mountain", 0);
		Assert.Equal("CAR_Police", car.name);
		Assert.Equal(0, car.transform.position.x, 1);
		Assert.NotNull(car.GetComponent<CarScript>());

		List<GameObject> pieces = Pieces();
		// Expects START at index 0, END at 25 and 24 numbered pieces between them, with two copies
		// of Piesa_2 first.
		Assert.Equal(26, pieces.Count);
		Assert.Equal("Piesa_START(Clone)", pieces[0].name);
		Assert.Equal("Piesa_2(Clone)", pieces[1].name);
		Assert.Equal("Piesa_2(Clone)", pieces[2].name);
		Assert.Equal("Piesa_END(Clone)", pieces[25].name);
		Assert.DoesNotContain(pieces.Skip(3).Take(22), p => p.name == "Piesa_2(Clone)" || p.name == "Piesa_3(Clone)" || p.name == "Piesa_7(Clone)");
		// Each piece must start exactly where the previous piece's Point_A is.
		for (int i = 1; i < pieces.Count; i++)
			Assert.Equal(pieces[i - 1].transform.FindChild("Point_A").position, pieces[i].transform.position);

		Host.Frame();
		GameObject camera = GameObject.Find("Main Camera");
		Assert.Same(car, camera.GetComponent<CamScript>().MX);
		// After one frame the camera sits 2 ahead of the car in x.
		Assert.Equal(car.transform.position.x + 2, camera.transform.position.x, 2);
		// Mountain has gravity -9.8. The next fact expects -4 on Moon and -6 on Mars.
		Assert.Equal(-9.8f, Physics.gravity.y);
		Assert.Equal("Mountain_Layer_A", GameObject.Find("Layer2").renderer.materials[0].mainTexture.name);
		Assert.Equal("Mountain_sky", GameObject.Find("Cer").renderer.material.mainTexture.name);
		Assert.True(HUD_car.ambience.loop);
		Assert.False(GameObject.Find("SFX").audio.loop);
	}

	[Fact]
	public void GravityAndBackdropFollowTheWorld()
	{
		Play.Menu();
		Staticinfo.unlockAllScenes();
		Assert.Null(World.Start("Moon", 0));
		Host.Frame();
		Assert.Equal(-4f, Physics.gravity.y);
		Assert.Equal("moon_bktot", GameObject.Find("Layer2").renderer.materials[7].mainTexture.name);
		Application.LoadLevel("Mars");
		Host.Run(0.04f);
		Assert.Equal(-6f, Physics.gravity.y);
	}

	[Fact]
	public void LockedWorldsAndCarsAreRefused()
	{
		Play.Fresh();
		Assert.NotNull(World.Start("Moon", 0));
		Assert.NotNull(World.Start("Mountain", 3));
		Assert.Equal("Meniu", Application.loadedLevelName);
	}

	[Fact]
	public void UpDrivesTheCarForwardAndTheCameraFollowsAndZooms()
	{
		GameObject car = Play.Start();
		CarScript script = car.GetComponent<CarScript>();
		Host.keys.Add("up");
		Host.Frame();
		// One frame of "up" brings virtualaxis to 0.06, and ten seconds bring it to 0.96.
		Assert.Equal(0.06f, script.virtualaxis, 3);
		Host.Frame();
		Assert.True(script.BackLeftWheel.motorTorque > 0);
		Host.Run(10);
		Assert.Equal(0.96f, script.virtualaxis, 3);
		Assert.True(car.transform.position.x > 60);
		Assert.True(HUD_car.audios.GetEnginePitch() > 1.3f);
		Assert.True(GameObject.Find("Main Camera").camera.orthographicSize > 7.5f);
		Assert.Equal(car.transform.position.x + 2, GameObject.Find("Main Camera").transform.position.x, 2);
	}

	[Fact]
	public void TouchesOnTheRightAndLeftHalvesDrive()
	{
		GameObject car = Play.Start();
		CarScript script = car.GetComponent<CarScript>();
		// A touch at x 800 gives move 1. Moving it to x 100 gives -1.
		Host.touches.Add(new Touch { position = new Vector2(800, 300) });
		Host.Run(0.1f);
		Assert.Equal(1, script.move);
		Host.touches[0] = new Touch { position = new Vector2(100, 300) };
		Host.Run(0.1f);
		Assert.Equal(-1, script.move);
	}

	[Fact]
	public void DownBrakesAgainstTheMotionThenReverses()
	{
		GameObject car = Play.Start();
		CarScript script = car.GetComponent<CarScript>();
		// Four seconds of throttle must reach a speed above 5 before braking starts.
		Play.Hold("up", 4);
		float speed = car.rigidbody.velocity.x;
		Assert.True(speed > 5);
		Host.keys.Add("down");
		Host.Run(0.2f);
		Assert.True(script.FrontLeftWheel.brakeTorque > 0);
		Assert.Equal(0, script.BackLeftWheel.motorTorque);
		Assert.True(car.rigidbody.velocity.x < speed);
		Assert.Contains("Brake", Host.sounds);
		Host.Run(4);
		Assert.True(car.rigidbody.velocity.x < 0);
		Assert.True(script.BackLeftWheel.motorTorque < 0);
	}

	[Fact]
	public void GearsFollowTheRpmAndTheSpeedIsCapped()
	{
		GameObject car = Play.Start();
		CarScript script = car.GetComponent<CarScript>();
		Host.keys.Add("up");
		List<int> gears = new List<int> { 0 };
		// Over 225 frames of throttle a gear is recorded only when it changes, so the list must
		// rise 0, 1, 2, 3 with no step back.
		for (int i = 0; i < 225; i++)
		{
			Host.Frame();
			if (script.CurrentGear != gears.Last()) gears.Add(script.CurrentGear);
		}
		Assert.Equal(new[] { 0, 1, 2, 3 }, gears);
		Assert.True(script.EngineRPM > 600);
		// Setting the speed to 18 must be clamped to 15 or less within one frame.
		car.rigidbody.velocity = new Vector3(18, 0, 0);
		Host.Frame();
		Assert.True(car.rigidbody.velocity.x <= 15);
	}

	[Fact]
	public void MotorTorqueDependsOnTheCarAndItsEngineUpgrade()
	{
		Play.Menu();
		Staticinfo.unlockAllCars();
		Staticinfo.getUpgrade(7, 0).level = 15;
		float[] torque = new float[2];
		int[] cars = { 0, 7 };
		for (int i = 0; i < 2; i++)
		{
			Assert.Null(World.Start("Mountain", cars[i]));
			Host.Frame();
			Host.keys.Add("up");
			Host.Run(0.04f);
			Host.keys.Clear();
			// The back left wheel's torque is read after one 0.04 second run of "up". If car 0
			// gives 850, car 7 is expected to give 850 / 2 / 0.85 = 500.
			torque[i] = GameObject.FindGameObjectWithTag("Car").GetComponent<CarScript>().BackLeftWheel.motorTorque;
		}
		// the buggy's back wheels get half the share, its engine at level 15 full power instead of 0.85
		Assert.Equal(torque[0] / 2 / 0.85f, torque[1], 2);
	}

	[Fact]
	public void HudShowsDistanceTimeCoinsFuelAndPause()
	{
		GameObject car = Play.Start();
		Play.Hold("up", 5);
		// Rounds to whole metres to match the HUD's distance text.
		int metres = (int)System.Math.Round(car.transform.position.x);
		Assert.True(Play.Shows(metres + " m/150m (Best: "));
		Assert.True(Play.Shows("5.0"));
		Assert.True(Play.Shows(Meniu_all.coins.ToString()));
		Assert.Contains(Host.drawn, d => d.texture == "green_bar");
		Assert.Contains(Host.drawn, d => d.kind == "button" && d.texture == "pause_icon");
		// Fuel 40 must draw the orange bar and fuel 20 the red one.
		CarScript.fuel = 40;
		Host.Frame();
		Assert.Contains(Host.drawn, d => d.texture == "orange_bar");
		CarScript.fuel = 20;
		Host.Frame();
		Assert.Contains(Host.drawn, d => d.texture == "red_bar");
	}
}
