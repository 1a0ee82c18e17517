/*
 * Level-select button. Start tints a locked level (ispass false) red and finds the wait image and
 * the StartGame controller. LoadPass either stores the sound setting and loads scene i, or shows
 * the tip.
 */
using UnityEngine;
using UnityEngine.UI;

	public class LoadAPP : MonoBehaviour
	{
		public bool ispass;
		public bool canpass;
		public GameObject tip;
		public int i;
		public StartGame mystartgame;
		public GameObject waitImage;

		void Start ()
		{
			if (!ispass)
				GetComponent<SpriteRenderer> ().color = Color.red;
			waitImage = GameObject.FindGameObjectWithTag ("wait");
			mystartgame = GameObject.FindGameObjectWithTag("GameController").GetComponent<StartGame> ();
		}
	
		public void LoadPass ()
		{
		if (canpass) {
				PlayerPrefs.SetInt ("canplay", mystartgame.canplay?1:0);
				waitImage.GetComponent<Image>().enabled = true;
				Application.LoadLevelAsync (i);
			} else {
				// A visible tip is switched off before being switched on again, and its ischanged
				// flag is then set.
				if (tip.activeInHierarchy) {
					tip.SetActive (false);
				}
				tip.SetActive (true);
				tip.GetComponent<tipColor> ().ischanged = true;
				Debug.Log ("diu ni hei");
			}
		}
		public void changeColor ()
		{
			if (ispass)
				GetComponent<SpriteRenderer> ().color = Color.white;
		}
}
