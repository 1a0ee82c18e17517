/*
 * Tests drive the game scripts through the stub host, one scenario each. They load scenes with
 * Application.LoadLevel, then step them with Host.Frame at chosen time steps, set Input fields and
 * report collisions with Host.Collide. The constructor resets the static state the stubs share
 * (the saved prefs, the banner, input and screen width) and registers the scenes again, so each
 * test starts from an empty save. Most asserts read objects back by tag or name only after a frame
 * has applied what a call just scheduled.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// PlayerPrefs, the scene and the banner are static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	public GameTests ()
	{
		PlayerPrefs.DeleteAll ();
		yellowAd.bannerView = null;
		Input.held = false;
		Input.touchCount = 0;
		// Reset because the drag test sets the width to 1600.
		Screen.width = 800;
		Scenes.Register ();
	}

	static GameController Next ()
	{
		// Applies any pending load; gives null when no active object is named GameController, as
		// in the menu.
		Host.Frame ();
		return GameObject.Find ("GameController")?.GetComponent<GameController> ();
	}

	static GameController Load (int level)
	{
		Application.LoadLevel (level);
		return Next ();
	}

	static void Run (int seconds)
	{
		// One-second frames, so the clock text rises by one per frame.
		for (int s = 0; s < seconds; s++)
			Host.Frame (1f);
	}

	static GameObject Tagged (string tag) { return GameObject.FindGameObjectWithTag (tag); }

	/// <summary>
	/// The level's music is the camera's AudioSource, and its enabled flag stands for the sound
	/// being on.
	/// </summary>
	static bool Music () { return Tagged ("MainCamera").GetComponent<AudioSource> ().enabled; }

	[Fact]
	public void MenuOpensClearedLevelsAndOneMore ()
	{
		// maxpass 1: level 1 is cleared (white), level 2 can be opened and level 3 is locked; both
		// of the last two show red.
		PlayerPrefs.SetInt ("maxpass", 1);
		PlayerPrefs.SetInt ("canplay", 1);
		Load (0);
		LoadAPP[] passes = Tagged ("GameController").GetComponent<StartGame> ().passes;
		Assert.Equal (new[] { Color.white, Color.red, Color.red }, passes.Take (3).Select (p => p.GetComponent<SpriteRenderer> ().color));

		// A second tap half a second into the fade leaves the tip fully opaque again, and two more
		// seconds hide it with no level loaded.
		passes [2].LoadPass ();
		Host.Frame (0.5f);
		passes [2].LoadPass ();
		Assert.Equal (1f, passes [2].tip.GetComponent<SpriteRenderer> ().color.a);
		Run (2);
		Assert.False (passes [2].tip.activeSelf);
		Assert.Equal (0, Application.loadedLevel);

		// The tiles keep the canpass that Start gave them, so level 2 still loads after the save
		// is wiped; the tap is expected to store canplay 1 and enable the wait image.
		PlayerPrefs.DeleteAll ();
		passes [1].LoadPass ();
		Assert.Equal (1, PlayerPrefs.GetInt ("canplay"));
		Assert.True (Tagged ("wait").GetComponent<Image> ().enabled);
		Host.Frame ();
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void ClockCountsSecondsUntilTheGameEnds ()
	{
		GameController gamecol = Load (1);
		// A level never won shows an empty best time.
		Assert.Equal ("", gamecol.bestTime.text);
		Run (3);
		Assert.Equal ("3", gamecol.nowTime.text);
		// The first frame after game over is not checked; from then on the text must stay the
		// same.
		gamecol.isgameover = true;
		Run (1);
		string stopped = gamecol.nowTime.text;
		Run (3);
		Assert.Equal (stopped, gamecol.nowTime.text);
	}

	[Fact]
	public void SlowerWinKeepsTheBestTime ()
	{
		// Wins after 3, 5 and 2 seconds: the slower 5 keeps the best at 3, the faster 2 replaces
		// it, and reloading reads the saved best back.
		foreach (var (seconds, best) in new[] { (3, "3"), (5, "3"), (2, "2") }) {
			Load (1);
			Run (seconds);
			Host.Collide (Tagged ("player"), Tagged ("gold"));
			Assert.Equal (best, Load (1).bestTime.text);
		}
	}

	[Theory]
	[InlineData (1, 1, 1)]
	[InlineData (2, -1, 1)]
	[InlineData (3, 1, -1)]
	[InlineData (4, -1, -1)]
	public void DragMovesThePieceMirroredByMode (int level, int signx, int signy)
	{
		Screen.width = 1600;
		GameController gamecol = Load (level);
		Assert.Equal (level - 1, Array.FindIndex (gamecol.imageDir, d => d.activeSelf));
		Assert.Single (gamecol.imageDir, d => d.activeSelf);

		Transform player = GameObject.Find ("Player").transform;
		// Press at (400, 300), then move 100 px right and 40 px up while held: the piece lands at
		// (0.5, 0.2), with each sign set by the level's mode.
		Input.mousePosition = new Vector3 (400, 300, 0);
		Input.held = true;
		Host.Frame ();
		Input.mousePosition = new Vector3 (500, 340, 0);
		Host.Frame ();
		Assert.Equal (0.5f * signx, player.position.x, 3);
		Assert.Equal (0.2f * signy, player.position.y, 3);

		// With two touches the pointer move is ignored, so x stays put.
		Input.touchCount = 2;
		Input.mousePosition = new Vector3 (600, 300, 0);
		Host.Frame ();
		Assert.Equal (0.5f * signx, player.position.x, 3);
	}

	[Fact]
	public void TouchingTheGoldWinsAndRaisesTheHighestLevel ()
	{
		GameController gamecol = Load (2);
		// Four one-second frames, so the win saves "4" under passtime2.
		Run (4);
		Host.Collide (Tagged ("player"), Tagged ("gold"));
		Assert.True (gamecol.win.activeSelf && gamecol.win_ui.activeSelf);
		// With no canplay saved, the win sound and the music stay disabled; the lose test sets
		// canplay 1 and expects its sound on.
		Assert.False (gamecol.win.GetComponent<AudioSource> ().enabled);
		Assert.False (Music ());
		Assert.Equal ("4", PlayerPrefs.GetString ("passtime2"));
		Assert.Equal (2, PlayerPrefs.GetInt ("maxpass"));

		// Winning level 1 afterwards must not lower maxpass from 2.
		Load (1);
		Host.Collide (Tagged ("player"), Tagged ("gold"));
		Assert.Equal (2, PlayerPrefs.GetInt ("maxpass"));
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void TouchingAWallOrLeavingTheBoxLoses (bool wall)
	{
		PlayerPrefs.SetInt ("canplay", 1);
		GameController gamecol = Load (1);
		// The wall case reports the contact ending (enter false); the other case puts the piece at
		// x 3.2, outside the box.
		if (wall)
			Host.Collide (Tagged ("player"), Tagged ("pass"), false);
		else
			GameObject.Find ("Player").transform.position = new Vector3 (3.2f, 0, 0);
		// Two frames let the loss show.
		Host.Frame ();
		Host.Frame ();
		Assert.True (gamecol.lost.activeSelf && gamecol.lost_ui.activeSelf);
		Assert.True (gamecol.lost.GetComponent<AudioSource> ().enabled);
		Assert.False (gamecol.win.activeSelf);
		Assert.True (gamecol.playmove.lost.activeSelf);
		Assert.False (gamecol.playmove.normal.activeSelf);
		if (wall)
			Assert.False (Music ());
	}

	[Fact]
	public void TakingTheLastKeyRemovesTheDoor ()
	{
		Load (1);
		GameObject[] keys = GameObject.FindGameObjectsWithTag ("key");
		// The door stays after the first key and goes with the last, each after a 0.1 s frame lets
		// the delayed removals run.
		Host.Collide (Tagged ("player"), keys [0]);
		Host.Frame (0.1f);
		Assert.Single (GameObject.FindGameObjectsWithTag ("key"));
		Assert.NotNull (Tagged ("door"));
		Host.Collide (Tagged ("player"), keys [1]);
		Host.Frame (0.1f);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("key"));
		Assert.Null (Tagged ("door"));
	}

	[Fact]
	public void LookTurnsToThePointer ()
	{
		Load (1);
		Transform eye = GameObject.Find ("eye").transform;
		eye.position = new Vector3 (1, 1, 0);
		// The camera shows 0.01 world units a pixel around the screen's middle (400, 300).
		Input.mousePosition = new Vector3 (500, 500, 0);
		// (500, 500) lands at world (1, 2), straight above the eye at (1, 1), so the turn is +90;
		// (500, 200) lands at (1, -1), straight below, so it is -90.
		Host.Frame ();
		Assert.Equal (90f, eye.rotation.eulerAngles.z, 3);
		// Below the object the turn is clockwise, not the mirrored one above.
		Input.mousePosition = new Vector3 (500, 200, 0);
		Host.Frame ();
		Assert.Equal (-90f, eye.rotation.eulerAngles.z, 3);
	}

	[Fact]
	public void ToggleTurnsTheMusicOffAndOnAcrossScenes ()
	{
		GameController gamecol = Load (1);
		// Start sets the toggle off to match the unsaved setting: that change is no tap.
		Assert.False (Tagged ("audio").GetComponent<Toggle> ().isOn);
		Assert.False (Music ());
		// Setting isOn fires the listener, as a tap would.
		Tagged ("audio").GetComponent<Toggle> ().isOn = true;
		Assert.True (Music ());
		// Music that is on carries into the next level.
		gamecol.next ();
		Next ();
		Assert.True (Music ());
		Tagged ("audio").GetComponent<Toggle> ().isOn = false;
		Assert.False (Music ());
	}

	[Fact]
	public void LevelButtonsLoadTheirScenes ()
	{
		GameController gamecol = Load (2);
		gamecol.next ();
		Assert.True (Tagged ("wait").GetComponent<Image> ().enabled);
		gamecol = Next ();
		Assert.Equal (3, Application.loadedLevel);
		gamecol.again ();
		gamecol = Next ();
		Assert.Equal (3, gamecol.passcount);
		// quit only sets Host.quit, so it is reset first and the assert sees this call.
		Host.quit = false;
		gamecol.quit ();
		Assert.True (Host.quit && Tagged ("wait").GetComponent<Image> ().enabled);
		gamecol.back ();
		Next ();
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void FirstLevelRequestsTheBannerAndLaterLevelsShowIt ()
	{
		Load (1);
		// The stub's LoadAd marks the banner both loaded and shown.
		var banner = yellowAd.bannerView;
		Assert.True (banner.loaded && banner.shown);
		// Clearing shown first makes the level-2 assert depend on level 2 showing the same banner
		// again.
		banner.shown = false;
		Load (2);
		Assert.Same (banner, yellowAd.bannerView);
		Assert.True (banner.shown);
	}

	[Fact]
	public void SaveFileKeepsBestTimesHighestLevelAndSound ()
	{
		// A fresh folder has no save: ReadXml gives false, with max 0 and sound on.
		string folder = Directory.CreateTempSubdirectory ().FullName;
		Assert.False (FileXml.ReadXml (folder, "save.xml", out int max, out bool canplay));
		Assert.True (max == 0 && canplay);

		// Two times for level 3: the slower 7 must not replace 5; the later writes keep level 3 as
		// the highest and turn the sound off.
		FileXml.WriteXml (folder, "save.xml", "5", 3);
		FileXml.WriteXml (folder, "save.xml", "7", 3);
		FileXml.WriteXml (folder, "save.xml", "9", 1);
		FileXml.WriteXml (folder, "save.xml", false);
		Assert.True (FileXml.ReadXml (folder, "save.xml", 3, out string time));
		Assert.Equal ("5", time);
		Assert.True (FileXml.ReadXml (folder, "save.xml", out max, out canplay));
		Assert.True (max == 3 && !canplay);
		// Writing a time for level 26 is expected to throw.
		Assert.ThrowsAny<Exception> (() => FileXml.WriteXml (folder, "save.xml", "1", 26));
		Directory.Delete (folder, true);
	}
}
