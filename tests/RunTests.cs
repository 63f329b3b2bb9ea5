/*
 * Drives the 2D car through the run rules: levels every 150 m, the best distance kept per world
 * and car, coins, fuel, air time, flips and the fall-speed cap. DriveTo holds up until the car
 * passes an x or 3000 frames run out. Lift drops the car from rest, and Place puts a prefab a
 * given distance ahead of the car, 2 units lower on z. Results are read from Host's drawn labels
 * and sounds and from static fields.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Levels and the best distance, coins and fuel, air time and flips.
public class RunTests
{
	static void DriveTo(GameObject car, float x)
	{
		Host.keys.Add("up");
		// The frame cap ends the loop if the car never gets there; the keys are cleared so later
		// frames run with nothing held.
		for (int i = 0; i < 3000 && car.transform.position.x < x; i++)
			Host.Frame();
		Host.keys.Clear();
	}

	static void Lift(GameObject car, float height)
	{
		car.transform.position += new Vector3(0, height, 0);
		// Zeroing velocity starts every fall from rest, so the height alone sets the air time.
		car.rigidbody.velocity = Vector3.zero;
	}

	static GameObject Place(string prefab, GameObject car, float ahead)
	{
		return (GameObject)Object.Instantiate(Resources.Load(prefab), car.transform.position + new Vector3(ahead, 0, -2), Quaternion.identity);
	}

	[Fact]
	public void EveryHundredFiftyMetresALevelShowsAndPlaysItsSound()
	{
		GameObject car = Play.Start();
		DriveTo(car, 151);
		Host.Frame();
		// Passing 151 m must move both the HUD and CarScript to level 2 and play the level sound.
		Assert.Equal(2, car.GetComponent<HUD_car>().lvlcurent);
		Assert.Equal(2, CarScript.level);
		Assert.Contains("Level Complete", Host.sounds);
		Assert.True(Play.Shows("Level 1\nCompleted!"));

		// below the best distance no level is completed again, and "Level N" shows instead
		Play.Fresh();
		// The best-distance key is the world name, then "max", then the car prefab name.
		PlayerPrefs.SetInt("MountainmaxCAR_Police", 500);
		Assert.Null(World.Start("Mountain", 0));
		Host.Frame();
		car = GameObject.FindGameObjectWithTag("Car");
		DriveTo(car, 151);
		Host.Frame();
		Assert.True(Play.Shows("Level 2"));
		Assert.False(Play.Shows("Completed"));
	}

	[Fact]
	public void LevelStepsRaiseTheCoinBudgetAndPayThePrizes()
	{
		GameObject car = Play.Start();
		HUD_car hud = car.GetComponent<HUD_car>();
		// Setting Pozitie_max directly skips the drive: 460 pays 150 coins and shows level 3, and
		// 1150 pays 200 more and shows level 7.
		hud.Pozitie_max = 460;
		Host.Frame();
		Assert.Equal(150, Meniu_all.coins);
		Assert.True(Play.Shows("Level 3\nCompleted!"));
		hud.Pozitie_max = 1150;
		Host.Frame();
		Assert.Equal(150 + 200, Meniu_all.coins);
		Assert.True(Play.Shows("Level 7\nCompleted!"));

		car.transform.position = new Vector3(460, 200, 2);
		Host.Run(0.1f);
		Assert.Equal(4, hud.lvlcurent);
		// The coin budget rises with the level: 600 at level 4 and 800 at level 7.
		Assert.Equal(600, CarScript.coinsPerLevel);
		car.transform.position = new Vector3(1000, 200, 2);
		Host.Run(0.1f);
		Assert.Equal(7, hud.lvlcurent);
		Assert.Equal(800, CarScript.coinsPerLevel);
	}

	[Fact]
	public void TheBestDistanceIsKeptPerWorldAndCar()
	{
		Play.Fresh();
		PlayerPrefs.SetInt("MountainmaxCAR_Police", 1000);
		Assert.Null(World.Start("Mountain", 0));
		Host.Run(0.04f);
		Assert.True(Play.Shows("0 m/1100m (Best: 1000)"));

		Play.Start();
		GameObject car = GameObject.FindGameObjectWithTag("Car");
		DriveTo(car, 30);
		Host.Tap("pause_icon");
		// Pausing saves the distance reached, about 30, under the driven car's key only.
		Assert.InRange(PlayerPrefs.GetInt("MountainmaxCAR_Police"), 29, 32);
		Assert.Equal(0, PlayerPrefs.GetInt("MountainmaxCAR_Military"));
	}

	[Fact]
	public void CoinsArePlacedAheadOnTheGroundAndPickedUp()
	{
		GameObject car = Play.Start();
		GameObject coin = Place("Prefabs/Coin_-1", car, 3.5f);
		// A coin worth 30, placed 3.5 units ahead, must be gone after 1.5 s of driving and add 30
		// coins.
		coin.GetComponent<Coins>().valoare = 30;
		Play.Hold("up", 1.5f);
		Assert.True(coin == null);
		Assert.Equal(30, Meniu_all.coins);

		Play.Hold("up", 1);
		GameObject[] placed = Host.Objects.Where(g => g.name == "Coin_-1(Clone)").ToArray();
		Assert.NotEmpty(placed);
		foreach (GameObject g in placed)
		{
			Assert.Contains(g.GetComponent<Coins>().valoare, new[] { 5, 10, 20, 30, 50, 100, 200 });
			RaycastHit hit;
			Assert.True(Physics.Raycast(g.transform.position, -Vector3.up, out hit));
			// Coins the game places must sit 2 units above the ground, ahead of the car, and carry
			// one of the listed values.
			Assert.Equal(2, hit.distance, 2);
			Assert.True(g.transform.position.x > car.transform.position.x);
		}
	}

	[Fact]
	public void FuelDrainsACanIsPlacedUnderSixtyAndRefills()
	{
		GameObject car = Play.Start();
		Host.Run(5);
		// Five idle seconds must leave the fuel at about 90.
		Assert.InRange(CarScript.fuel, 89, 91);
		CarScript.fuel = 59;
		Play.Hold("up", 3);
		Assert.Contains(Host.Objects, g => g.name == "Fuel(Clone)");

		Play.Start();
		car = GameObject.FindGameObjectWithTag("Car");
		GameObject can = Place("Prefabs/Fuel", car, 3.5f);
		CarScript.fuel = 30;
		Play.Hold("up", 1.5f);
		Assert.True(can == null);
		// Picking up a can at 30 fuel must bring the fuel to between 98 and 100.
		Assert.InRange(CarScript.fuel, 98, 100);
	}

	[Fact]
	public void OutOfFuelTheCarIsKilledAndTheGameOverMenuShows()
	{
		Play.Start();
		CarScript.fuel = 1;
		Host.Run(1);
		// Running out of fuel must end the game, stop time, count one kill and show the yes
		// button.
		Assert.True(HUD_car.end_game);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Staticinfo.nrKills);
		Assert.Contains(Host.drawn, d => d.kind == "button" && d.texture == "yes_normal");
	}

	[Theory]
	[InlineData(13, 50)]
	[InlineData(26, 100)]
	[InlineData(50, 200)]
	public void AirTimePaysByItsLength(float height, int bonus)
	{
		GameObject car = Play.Start();
		Lift(car, height);
		Host.Run(0.5f);
		Assert.True(DataStatic.isonair);
		for (int i = 0; i < 300 && !Play.Shows("+ "); i++)
			Host.Frame();
		// The bonus steps with drop height: 13 pays 50, 26 pays 100 and 50 pays 200, and the
		// landing sound plays once.
		Assert.True(Play.Shows("+ " + bonus));
		Assert.Equal(bonus, Meniu_all.coins);
		Assert.Contains("Air Time Bonus", Host.sounds);
		Host.Run(1);
		Assert.Single(Host.sounds, s => s == "Landing");
	}

	[Fact]
	public void AFlipInTheAirPaysAndUpDownTurnTheCar()
	{
		GameObject car = Play.Start();
		Lift(car, 26);
		Host.Run(0.1f);
		Play.Hold("down", 0.2f);
		// Holding down in the air pitches the car between 1 and 45 degrees; holding up then must
		// complete a flip worth 200 before landing.
		Assert.InRange(car.transform.eulerAngles.x, 1, 45);
		Host.keys.Add("up");
		for (int i = 0; i < 150 && !Play.Shows("Flip"); i++)
			Host.Frame();
		Assert.True(Play.Shows(" Flip "));
		Assert.Equal(200, Meniu_all.coins);
		Assert.True(DataStatic.isonair);
	}

	[Fact]
	public void SafeCapsTheFallSpeedWhenTheCarHitsTerrainInTheAir()
	{
		GameObject car = Play.Start();
		Collider ground = Host.Objects.First(g => g.tag == "Teren").collider;
		DataStatic.isonair = true;
		car.rigidbody.velocity = new Vector3(-20, -30, 0);
		car.transform.FindChild("Safe").gameObject.SendMessage("OnTriggerEnter", ground);
		// Here each component is cut to a magnitude of 15, so -20 becomes -15 and -30 becomes -15.
		Assert.Equal(new Vector3(-15, -15, 0), car.rigidbody.velocity);
	}
}
