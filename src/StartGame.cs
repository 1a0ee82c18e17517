using UnityEngine;

	/// <summary>
	/// The menu (scene 0): reads the sound setting and the highest cleared level, and marks the
	/// level tiles. Tiles up to maxpass are cleared, and one past it can be opened.
	/// </summary>
	public class StartGame : MonoBehaviour
	{
		public bool canplay = true;
		public LoadAPP[] passes;

		void Start ()
		{
			canplay = PlayerPrefs.GetInt ("canplay") == 1 ? true : false;
			int maxpass = PlayerPrefs.GetInt ("maxpass");
			foreach (LoadAPP pass in passes) {
				pass.ispass = pass.i <= maxpass;
				pass.canpass = pass.i <= maxpass + 1;
				pass.changeColor ();
			}
		}
}
