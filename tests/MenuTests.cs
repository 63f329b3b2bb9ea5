/*
 * Checks the pause menu, game over, the checkpoint purchase, the world complete screen, the rate
 * dialog and the play program's own input loop. Each fact starts a game through Play, reaches a
 * screen by running out of fuel or driving into the finish, and then taps buttons by texture name.
 * It asserts the loaded level, Meniu_all statics, PlayerPrefs and the counters and scores that the
 * plugin classes record.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The pause menu, game over and the checkpoint purchase, the world complete screen, the rate dialog.
public class MenuTests
{
	/// <summary>
	/// Fuel 1 runs out within one second, which ends the game.
	/// </summary>
	static GameObject GameOver()
	{
		CarScript.fuel = 1;
		Host.Run(1);
		Assert.True(HUD_car.end_game);
		return GameObject.FindGameObjectWithTag("Car");
	}

	static void Tap(string button)
	{
		// A tap on a button that is not drawn fails the test, and each tap is followed by one 0.04
		// second run.
		Assert.True(Host.Tap(button), button + " is not on the screen");
		Host.Run(0.04f);
	}

	static bool Button(string name)
	{
		// Only an enabled button with that texture counts.
		return Host.drawn.Exists(d => d.kind == "button" && d.texture == name && d.enabled);
	}

	static void Complete(GameObject car)
	{
		GameObject end = Host.Objects.First(g => g.name == "Piesa_END(Clone)");
		// Places the car just before the END piece, 1 back, 1.1 up and 2 to the side, so two
		// seconds of throttle carry it into Finish.
		car.transform.position = end.transform.position + new Vector3(-1, 1.1f, 2);
		Play.Hold("up", 2);
		Assert.True(HUD_car.complete);
	}

	[Fact]
	public void PauseStopsTimeShowsAnAdAndResumes()
	{
		GameObject car = Play.Start();
		Play.Hold("up", 2);
		Tap("pause_icon");
		Assert.True(car.GetComponent<HUD_car>().pause_game);
		// Pausing sets the time scale to 0, so one more second leaves the car where it was.
		Assert.Equal(0, Time.timeScale);
		float x = car.transform.position.x;
		Host.Run(1);
		Assert.Equal(x, car.transform.position.x);
		// The first pause raises ChartboostAndroid.shown, and the second pause raises
		// RevMob.shown.
		Assert.Equal(1, ChartboostAndroid.shown);
		Tap("resume");
		Assert.Equal(1, Time.timeScale);
		Tap("pause_icon");
		Assert.Equal(1, RevMob.shown);
		Tap("restart");
		car = GameObject.FindGameObjectWithTag("Car");
		Assert.Equal(0, car.transform.position.x, 1);
		Assert.False(car.GetComponent<HUD_car>().pause_game);
		Assert.NotEqual(string.Empty, PlayerPrefs.GetString("preferences"));
	}

	[Fact]
	public void PlayTapsANameOfTwoWordsAndTurnsDownACommandWithoutItsSeconds()
	{
		Play.Fresh();
		TextReader input = System.Console.In;
		TextWriter output = System.Console.Out;
		StringWriter shown = new StringWriter();
		// The bad name and the bare "up" each print an error, then a real tap pauses, so the last
		// status line ends in "paused".
		System.Console.SetIn(new StringReader("tap pause icon\nup\ntap pause_icon\nquit\n"));
		System.Console.SetOut(shown);
		try
		{
			// Runs Main with no arguments, which means Mountain and car 0, and expects exit code
			// 0.
			Assert.Equal(0, typeof(World).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
		}
		finally
		{
			System.Console.SetIn(input);
			System.Console.SetOut(output);
		}
		Assert.Contains("no button pause icon on the screen", shown.ToString());
		Assert.Contains("commands: up S", shown.ToString());
		Assert.EndsWith("paused" + System.Environment.NewLine, shown.ToString());
	}

	[Theory]
	[InlineData("Main", 0, 0)]
	[InlineData("get_new_car_or_bike", 1, 0)]
	[InlineData("get_all_cars", 1, 10)]
	public void PauseMenuButtonsOpenTheMenu(string button, int meniulevel, int posVeh)
	{
		Play.Start();
		Tap("pause_icon");
		Tap(button);
		Assert.Equal("Meniu", Application.loadedLevelName);
		Assert.Equal(meniulevel, Meniu_all.meniulevel);
		Assert.Equal(posVeh, Meniu_all.PosVeh);
		Assert.NotEqual(string.Empty, PlayerPrefs.GetString("preferences"));
	}

	[Fact]
	public void GameOverReportsTheCoinsOnceAndYesReloads()
	{
		Play.Start();
		Meniu_all.coins = 300;
		GameOver();
		// The coins are reported once at game over. A later change to 900 is not sent again.
		Assert.Equal(300, PlayGameServices.scores["LEADERBOARD_ID_MOUNTAIN"]);
		Meniu_all.coins = 900;
		Host.Run(0.1f);
		Assert.Equal(300, PlayGameServices.scores["LEADERBOARD_ID_MOUNTAIN"]);
		Assert.True(Button("make_your_car_better"));
		Tap("yes_normal");
		Assert.False(HUD_car.end_game);
		Assert.Equal("Mountain", Application.loadedLevelName);
		Assert.Equal(0, GameObject.FindGameObjectWithTag("Car").transform.position.x, 1);
	}

	[Theory]
	[InlineData("no_normal", 0)]
	[InlineData("make_your_car_better", 4)]
	[InlineData("get_a_better_car", 1)]
	public void GameOverButtonsOpenTheMenu(string button, int meniulevel)
	{
		Play.Start();
		// Starts from -1, so each button must set meniulevel itself.
		Meniu_all.meniulevel = -1;
		GameOver();
		Tap(button);
		Assert.Equal("Meniu", Application.loadedLevelName);
		Assert.Equal(meniulevel, Meniu_all.meniulevel);
		Assert.False(HUD_car.end_game);
	}

	[Fact]
	public void CheckpointPurchaseAnswersUnpaid()
	{
		Play.Start();
		GameOver();
		// With payForTests off the purchase fails: no checkpoint is saved and the button stays on
		// screen.
		Tap("create_checkpoint");
		Assert.True(PlayGameServices.isSignedIn());
		Assert.Null(Staticinfo.getCheckpoints("Mountain"));
		Assert.True(Button("create_checkpoint"));
		Assert.False(Button("Ok"));
	}

	[Fact]
	public void APaidCheckpointIsSavedConfirmedAndOkReloads()
	{
		Play.Start();
		GameObject car = GameOver();
		GoogleIAB.payForTests = true;
		Tap("create_checkpoint");
		Assert.Single(Staticinfo.getCheckpoints("Mountain"));
		// The saved entry begins with the world, an "@" and the car's x.
		Assert.StartsWith("Mountain@" + car.transform.position.x, PlayerPrefs.GetString("prefs"));
		Assert.True(Play.Shows("Checkpoint was created"));
		Tap("Ok");
		Assert.False(HUD_car.end_game);
		Assert.Equal(0, GameObject.FindGameObjectWithTag("Car").transform.position.x, 1);

		// dying at the same place again buys no second checkpoint there
		GameOver();
		// A second purchase at the same spot still leaves one checkpoint.
		Tap("create_checkpoint");
		Assert.Single(Staticinfo.getCheckpoints("Mountain"));
	}

	[Fact]
	public void ReachingTheEndShowsTheCongratsScreen()
	{
		GameObject car = Play.Start();
		Complete(car);
		Assert.Equal(0, Time.timeScale);
		HUD_car hud = car.GetComponent<HUD_car>();
		// The screen shows the distance driven, Pozitie_max minus Pozitie_start, to two decimals.
		Assert.True(Play.Shows((hud.Pozitie_max - hud.Pozitie_start).ToString("0.00")));
		Assert.True(Play.Shows(Meniu_all.coins.ToString()));
		Assert.True(Button("next_lvl_but"));
		Tap("play_again_but");
		Assert.False(HUD_car.complete);
		Assert.Equal(0, GameObject.FindGameObjectWithTag("Car").transform.position.x, 1);
	}

	[Theory]
	[InlineData("Main", 0, 0)]
	[InlineData("get_new_car_or_bike", 1, 0)]
	[InlineData("get_all_cars", 1, 10)]
	[InlineData("get_all_worlds", 2, 7)]
	public void CongratsButtonsOpenTheMenu(string button, int meniulevel, int posVeh)
	{
		Complete(Play.Start());
		Tap(button);
		Assert.Equal("Meniu", Application.loadedLevelName);
		Assert.Equal(meniulevel, Meniu_all.meniulevel);
		Assert.Equal(posVeh, Meniu_all.PosVeh);
	}

	[Fact]
	public void NextWorldLoadsWhenUnlocked()
	{
		GameObject car = Play.Start();
		// Index 1 is City, the next entry in World.Worlds.
		Staticinfo.unlockScene(1);
		Complete(car);
		Tap("next_lvl_but");
		Assert.Equal("City", Application.loadedLevelName);
		Assert.Equal(1, Meniu_all.sceneSelected);
	}

	[Fact]
	public void ALockedNextWorldIsBoughtWithEnoughCoins()
	{
		Complete(Play.Start());
		Meniu_all.coins = 31000;
		Tap("next_lvl_but");
		// 31,000 coins cover the 30,000 cost, and 1,000 are left after "get_it".
		Assert.True(Play.Shows("Unlock cost: 30,000 Coins"));
		Assert.False(Button("play_again_but"));
		Tap("cancel");
		Assert.Equal(0, Meniu_all.sceneSelected);
		Assert.True(Button("play_again_but"));
		Tap("next_lvl_but");
		Tap("get_it");
		Assert.False(Staticinfo.getScene(1).locked);
		Assert.Equal(1000, Meniu_all.coins);
		Assert.Equal("City", Application.loadedLevelName);
	}

	[Fact]
	public void WithTooFewCoinsGetItOpensTheMenusBuyCoins()
	{
		Complete(Play.Start());
		Meniu_all.coins = 100;
		Tap("next_lvl_but");
		// 30,000 minus the 100 coins held gives the 29,900 shown.
		Assert.True(Play.Shows("(You need: 29,900 Coins more)"));
		Tap("get_it");
		Assert.True(Staticinfo.getScene(1).locked);
		Assert.True(Meniu_all.showBuyCoins);
		Assert.Equal("Meniu", Application.loadedLevelName);
	}

	[Fact]
	public void TheLastWorldHasNoNext()
	{
		Play.Menu();
		Staticinfo.unlockAllScenes();
		// Mars is the last world, so no next world is offered.
		Assert.Null(World.Start("Mars", 0));
		Host.Run(0.04f);
		Complete(GameObject.FindGameObjectWithTag("Car"));
		Assert.False(Button("next_lvl_but"));
		Assert.True(Button("play_again_but"));
	}

	static void ThirdGameOver()
	{
		Play.Start();
		for (int i = 0; i < 2; i++)
		{
			GameOver();
			Tap("yes_normal");
		}
		GameOver();
		Assert.NotNull(GameObject.Find("Rate"));
		Host.Frame();
		Assert.False(Button("yes_normal"));
		Assert.Contains(Host.drawn, d => d.texture == "having fun");
	}

	[Fact]
	public void RatingOpensTheStoreAndClosesTheDialog()
	{
		ThirdGameOver();
		// After this tap, rated becomes 1, the store link opens and the dialog closes.
		Host.Tap(new Vector2(336, 448));
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("rated"));
		Assert.Equal("market://details?id=com.example.racinggame", Host.openedURL);
		Assert.Null(GameObject.Find("Rate"));
		Assert.True(Button("yes_normal"));
		Tap("yes_normal");
		GameOver();
		// Once rated, a later game over shows no Rate dialog.
		Assert.Null(GameObject.Find("Rate"));
	}

	[Fact]
	public void NoThanksResetsTheCountAndCloses()
	{
		ThirdGameOver();
		Host.Tap(new Vector2(624, 448));
		Host.Frame();
		// This tap resets nrKills to 0 and leaves rated at 0.
		Assert.Equal(0, Staticinfo.nrKills);
		Assert.Equal(0, PlayerPrefs.GetInt("rated"));
		Assert.Null(GameObject.Find("Rate"));
		Assert.True(Button("yes_normal"));
	}
}
