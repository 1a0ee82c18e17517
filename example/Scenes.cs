// The host's part that the Unity editor's scenes play: scene 0 the menu, scenes 1 to 4 levels,
// built in code with the names, tags, components and fields the scripts look up.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public const int levels = 4;

	public static void Register ()
	{
		// Clearing first keeps each list index equal to its scene number when Register runs again,
		// as each test's constructor does.
		Host.scenes.Clear ();
		Host.scenes.Add (Menu);
		for (int n = 1; n <= levels; n++) {
			// n is one variable for the whole loop, so capturing it directly would build level 5
			// in every slot.
			int level = n;
			Host.scenes.Add (() => Level (level));
		}
	}

	static GameObject Make (string name, string tag = "Untagged", GameObject parent = null, bool active = true)
	{
		// activeSelf is set directly, so an object made inactive here gets no OnEnable.
		GameObject o = new GameObject (name) { tag = tag, activeSelf = active };
		// A parent only matters for activeInHierarchy and Destroy; positions don't follow it.
		o.transform.parent = parent?.transform;
		return o;
	}

	static void Menu ()
	{
		Make ("wait", "wait").AddComponent<Image> ().enabled = false;
		// One tip, shared by all four tiles.
		GameObject tip = Make ("tip", active: false);
		tip.AddComponent<SpriteRenderer> ();
		tip.AddComponent<tipColor> ();
		StartGame startgame = Make ("StartGame", "GameController").AddComponent<StartGame> ();
		startgame.passes = new LoadAPP[levels];
		for (int i = 1; i <= levels; i++) {
			GameObject tile = Make ("pass" + i);
			tile.AddComponent<SpriteRenderer> ();
			// passes[i - 1] is level i, so passes[0] is level 1.
			LoadAPP pass = startgame.passes [i - 1] = tile.AddComponent<LoadAPP> ();
			pass.i = i;
			pass.tip = tip;
		}
	}

	/// <summary>Level n: its move mode is n - 1, so levels 2 to 4 are mirrored.</summary>
	static void Level (int n)
	{
		GameObject camera = Make ("Main Camera", "MainCamera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<AudioSource> ();
		// At (0, 0), the screen's middle maps to the world origin.
		camera.transform.position = new Vector3 (0, 0, -10);
		Make ("wait", "wait").AddComponent<Image> ().enabled = false;
		GameObject controller = Make ("GameController");
		GameController gamecol = controller.AddComponent<GameController> ();
		gamecol.passcount = n;
		gamecol.win = Make ("win", parent: controller, active: false);
		gamecol.win.AddComponent<AudioSource> ();
		gamecol.lost = Make ("lost", parent: controller, active: false);
		gamecol.lost.AddComponent<AudioSource> ();
		gamecol.win_ui = Make ("win_ui", parent: controller, active: false);
		gamecol.lost_ui = Make ("lost_ui", parent: controller, active: false);
		// The tests expect only the image at index level - 1 to be active.
		gamecol.imageDir = new GameObject[4];
		for (int j = 0; j < 4; j++)
			gamecol.imageDir [j] = Make ("dir" + j, parent: controller);
		gamecol.bestTime = Make ("bestTime", parent: controller).AddComponent<Text> ();
		gamecol.nowTime = Make ("nowTime", parent: controller).AddComponent<Text> ();
		// The listener drops the new value, so changeAudio gets no argument.
		Make ("audio", "audio").AddComponent<Toggle> ().onValueChanged = on => gamecol.changeAudio ();

		GameObject player = Make ("Player");
		PlayMove playmove = player.AddComponent<PlayMove> ();
		// Modes 0 to 3: the tests expect mode 1 to mirror x, mode 2 to mirror y and mode 3 both.
		playmove.move_mode = n - 1;
		playmove.normal = Make ("normal", parent: player);
		playmove.lost = Make ("lost", parent: player, active: false);
		// Collisions go to this tagged child, while Find ("Player") reaches its parent, which is
		// the object that moves.
		Make ("hit", "player", player).AddComponent<PlayHit> ();
		Make ("wall", "pass");
		Make ("gold", "gold");
		// Two keys share one name and are found by their tag.
		Make ("key", "key").AddComponent<keyhit> ();
		Make ("key", "key").AddComponent<keyhit> ();
		Make ("door", "door");
		Make ("eye").AddComponent<look> ();
	}
}
