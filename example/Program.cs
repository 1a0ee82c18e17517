// The start: registers the scenes, loads the menu and plays one short session with scripted input.
using System;
using System.Linq;
using UnityEngine;

Scenes.Register ();
// LoadLevel only records the index; the menu is built by the first Host.Frame, which Menu runs.
Application.LoadLevel (0);
// With nothing saved, maxpass reads 0, so StartGame opens level 1 only (i <= 0 + 1), and
// passes[1], which is level 2, is locked.
LoadAPP[] passes = Menu ("menu");

passes [1].LoadPass ();
Console.WriteLine ("tap on level 2: tip shown " + passes [1].tip.activeSelf);
// Sixty default frames of 0.02 s give the tip 1.2 s of game time.
for (int f = 0; f < 60; f++)
	Host.Frame ();
Console.WriteLine ("a second later: tip shown " + passes [1].tip.activeSelf);

passes [0].LoadPass ();
// One frame applies the load and runs Start, so Find can see the GameController.
Host.Frame ();
GameController gamecol = GameObject.Find ("GameController").GetComponent<GameController> ();
Console.WriteLine ("level " + Application.loadedLevel + " opened, best time '" + gamecol.bestTime.text + "'");
for (int s = 0; s < 3; s++)
	Host.Frame (1f);
Console.WriteLine ("clock: " + gamecol.nowTime.text + " s");

Transform player = GameObject.Find ("Player").transform;
Input.mousePosition = new Vector3 (400, 300, 0);
// Held on this frame only: GetMouseButtonDown is true here, because Frame copies held into wasHeld
// at its end.
Input.held = true;
Host.Frame ();
Input.mousePosition = new Vector3 (480, 260, 0);
Host.Frame ();
Input.held = false;
Host.Frame ();
Console.WriteLine ("dragged 80 px right, 40 px down: piece at (" + player.position.x + ", " + player.position.y + ")");

GameObject hit = GameObject.FindGameObjectWithTag ("player");
foreach (GameObject key in GameObject.FindGameObjectsWithTag ("key")) {
	Host.Collide (hit, key);
	// A 0.1 s frame lets any Destroy that has come due run before the counts are read.
	Host.Frame (0.1f);
	Console.WriteLine ("key taken: keys left " + GameObject.FindGameObjectsWithTag ("key").Length + ", door there " + (GameObject.FindGameObjectWithTag ("door") != null));
}

Host.Collide (hit, GameObject.FindGameObjectWithTag ("gold"));
Console.WriteLine ("gold touched: win panel " + gamecol.win_ui.activeSelf + ", best time saved '" + PlayerPrefs.GetString ("passtime1") + "'");

gamecol.back ();
passes = Menu ("back to the menu");
// The menu's Start reads maxpass again, so the win just saved decides whether level 2 opens.
passes [1].LoadPass ();
Host.Frame ();
Console.WriteLine ("level " + Application.loadedLevel + " opened, move mode " + GameObject.Find ("Player").GetComponent<PlayMove> ().move_mode);

static LoadAPP[] Menu (string when)
{
	Host.Frame ();
	LoadAPP[] passes = GameObject.FindGameObjectWithTag ("GameController").GetComponent<StartGame> ().passes;
	Console.WriteLine (when + ": " + string.Join (", ", passes.Select (p => "level " + p.i + (p.canpass ? " open" : " locked"))));
	return passes;
}
