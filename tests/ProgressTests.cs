/*
 * Checks three things: the car and world catalogue that the menu builds and Staticinfo serves, the
 * unlock calls with the text they save under "preferences", and per-world checkpoints saved under
 * "prefs". Each test starts from Play.Menu so the catalogue exists before Staticinfo is called.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

// The progress data the game keeps.
public class ProgressTests
{
	[Fact]
	public void MenuCreatesTheCatalogueAndHandsItToStaticinfo()
	{
		Play.Menu();
		ArrayList cars = Staticinfo.getCars();
		// Staticinfo must hand out the very lists Meniu_all holds, not copies.
		Assert.Same(Meniu_all.cars, cars);
		Assert.Same(Meniu_all.scenes, Staticinfo.getScenes());
		Assert.Equal(11, cars.Count);
		// The eleventh car carries index -2 and is left out of the per-car checks below.
		Assert.Equal(-2, ((Car)cars[10]).index);
		for (int i = 0; i < 10; i++)
		{
			Car car = Staticinfo.getCar(i);
			Assert.Equal(i, car.index);
			Assert.Equal(i != 0, car.locked);
			Assert.Equal(new[] { 0, 1, 2, 3, 4 }, ((Upgrade[])car.upgrades.ToArray(typeof(Upgrade))).Select(u => u.index));
			Assert.All(car.upgrades.Cast<Upgrade>(), u => Assert.Equal(0, u.level));
		}
		Assert.Equal("Police Car", Staticinfo.getCar(0).name);
		Assert.Equal(30000, Staticinfo.getCar(1).cost);
		// An unlocked car's button name ends in "b": car 0 starts unlocked as car_0b, and car 1
		// starts locked as car_1.
		Assert.Equal("car_0b", Staticinfo.getCar(0).button.name);
		Assert.Equal("car_1", Staticinfo.getCar(1).button.name);
		Assert.Equal("Prefabs/CAR_Jeep", Staticinfo.getCar(8).pathToInstantiate());
		Assert.Equal("Engine", Staticinfo.getUpgrade(3, 0).name);
		foreach (int i in new[] { 1, 2, 3, 4, 5, 9 })
			Assert.Equal(Staticinfo.getCar(i).name, new Car(i, true, string.Empty).name);

		Assert.Equal(8, Staticinfo.getScenes().Count);
		Assert.Equal(new[] { "Mountain", "City", "Snow", "Desert", "Moon", "Forest", "Mars", "Get them all!" }, Staticinfo.getScenes().Cast<Scene>().Select(s => s.name));
		Assert.Equal(-2, Staticinfo.getScene(7).index);
		Assert.False(Staticinfo.getScene(0).locked);
		Assert.True(Staticinfo.getScene(4).locked);
		Assert.Equal(170000, Staticinfo.getScene(4).cost);
		Assert.Equal("teren_0b", Staticinfo.getScene(0).button.name);
		// A Scene built with no arguments has index -1.
		Assert.Equal(-1, new Scene().index);
	}

	[Fact]
	public void UnlockingWritesThePreferences()
	{
		Play.Menu();
		Meniu_all.coins = 120;
		Staticinfo.unlockAllCars();
		string prefs = PlayerPrefs.GetString("preferences");
		// The string splits on '@' into coins, two flags, the cars and the worlds. Each car is
		// "index$locked$" followed by upgrades written as "number&level" and joined by '%'; the
		// cars themselves are joined by '#'.
		string[] parts = prefs.Split('@');
		Assert.Equal(new[] { "120", "False", "False" }, parts.Take(3));
		string[] cars = parts[3].Split('#');
		Assert.Equal(11, cars.Length);
		Assert.Equal("1$False$0&0%1&0%2&0%3&0%4&0", cars[1]);
		Assert.Equal("-2$False$0&0%1&0%2&0%3&0%4&0", cars[10]);
		// Worlds are saved as "index$locked$" only, and unlocking every car leaves all worlds
		// except 0 locked.
		Assert.Equal("0$False$#1$True$#2$True$#3$True$#4$True$#5$True$#6$True$#-2$True$", parts[4]);
		Assert.Equal("car_5b", Staticinfo.getCar(5).button.name);
	}

	[Fact]
	public void StaticinfoUnlocksWorlds()
	{
		Play.Menu();
		Staticinfo.unlockScene(4);
		Assert.False(Staticinfo.getScene(4).locked);
		// unlockNextScene unlocks the world after sceneSelected, so a selection of 1 unlocks world
		// 2.
		Meniu_all.sceneSelected = 1;
		Staticinfo.unlockNextScene();
		Assert.False(Staticinfo.getScene(2).locked);
		Assert.Contains("4$False$", PlayerPrefs.GetString("preferences"));
		Staticinfo.unlockAllScenes();
		Assert.All(Staticinfo.getScenes().Cast<Scene>(), s => Assert.False(s.locked));
	}

	[Fact]
	public void EditorLevelsUnlockNothing()
	{
		Play.Menu();
		// In the editor level, neither unlock call changes any lock or writes preferences.
		Application.loadedLevelName = "Teren_LoadEditor";
		Staticinfo.unlockScene(3);
		Staticinfo.unlockNextScene();
		Assert.True(Staticinfo.getScene(3).locked);
		Assert.True(Staticinfo.getScene(1).locked);
		Assert.Equal(string.Empty, PlayerPrefs.GetString("preferences"));
	}

	[Fact]
	public void CheckpointsAreSavedPerWorldAndReadBack()
	{
		Play.Menu();
		Staticinfo.setCheckpoint("Mountain", 120.5f, 30);
		Staticinfo.setCheckpoint("Mountain", 120.9f, 30);
		Staticinfo.setCheckpoint("City", 40, 10);
		string saved = PlayerPrefs.GetString("prefs");
		// Each saved y is one higher than the y given: 30 is stored as 31 and 10 as 11. The second
		// Mountain call, at 120.9, adds no entry.
		Assert.Contains("Mountain@120.5_31", saved);
		Assert.Contains("City@40_11", saved);
		Assert.Contains("$", saved);

		Staticinfo.setCheckpoint("Snow", 0, 0);
		Staticinfo.readcheckprefs();
		Assert.Equal(new Vector2(120.5f, 31), (Vector2)Staticinfo.getCheckpoints("Mountain")[0]);
		Assert.Single(Staticinfo.getCheckpoints("Mountain"));
		Assert.Equal(11, ((Vector2)Staticinfo.getCheckpoints("City")[0]).y);
		// A world never given a checkpoint reads back as null, not as an empty list.
		Assert.Null(Staticinfo.getCheckpoints("Mars"));
		Assert.Equal(new Vector2(120.5f, 31), Staticinfo.getCheckpoint("Mountain"));

		// the same place in another world is a checkpoint of its own
		Staticinfo.setCheckpoint("City", 120.2f, 10);
		Assert.Equal(2, Staticinfo.getCheckpoints("City").Count);
	}
}
