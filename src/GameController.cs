/*
 * Runs a single level. Start finds the audio toggle, camera audio, wait image and player, then
 * loads the best time and sound setting from PlayerPrefs and shows or requests the banner. It also
 * starts a one-second timer and shows the arrow for the player's move mode. PlayHit sets iswin or
 * isgameover and then calls gameOver, which records results and shows the win or lost objects. The
 * navigation methods store the sound setting before loading another scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

	public bool iswin;
	public bool isgameover;
	public GameObject lost;
	public GameObject win;
	public GameObject lost_ui;
	public GameObject win_ui;
	public PlayMove playmove;
	public GameObject[] imageDir;
	private int i;
	private int j;
	//BestTime
	private string bestTime_num;
	public Text bestTime;

	//NowTime
	private int nowtime_num;
	public Text nowTime;
	public int passcount;
	//sound
	public bool canplay = true;
	public AudioSource myaudio;
	public Toggle audiobtu;
	private bool audiochange;

	//wait
	public GameObject waitImage;
	void Start ()
	{
		audiobtu = GameObject.FindGameObjectWithTag ("audio").GetComponent<Toggle> ();
		myaudio = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<AudioSource> ();

		if (PlayerPrefs.HasKey ("passtime" + passcount))
			bestTime_num = PlayerPrefs.GetString ("passtime" + passcount);
		else
			bestTime_num = string.Empty;
		waitImage = GameObject.FindGameObjectWithTag ("wait");
		canplay = PlayerPrefs.GetInt ("canplay") == 1 ? true : false;
		// When the stored setting differs from the toggle, audiochange starts false. If the
		// toggle's change event calls changeAudio, the isOn assignment at the end of Start then
		// only resets the flag and does not flip canplay back.
		if (canplay == audiobtu.isOn)
			audiochange = true;
		else
			audiochange = false;
		playmove = GameObject.Find ("Player").GetComponent<PlayMove> ();
		if (yellowAd.bannerView == null) {
			yellowAd.RequestBanner ();
		} else {
			yellowAd.bannerView.Show ();
		}

		bestTime.text = bestTime_num;
		nowtime_num = 0;

		StartCoroutine (timeRun ());
		changeDir ();
		setAudio ();
		if(canplay)
		audiobtu.isOn = true;
		else
			audiobtu.isOn = false;
	}
	public void gameOver ()
	{
		if (iswin) {
			// An empty best counts as no record: with best "40", a time of 35 is saved as "35".
			if (bestTime_num == string.Empty || nowtime_num < int.Parse (bestTime_num))
				PlayerPrefs.SetString ("passtime" + passcount, nowtime_num + string.Empty);

			// GetInt returns 0 for a missing maxpass key, so the first win always sets it.
			if (passcount > PlayerPrefs.GetInt ("maxpass")) {
				PlayerPrefs.SetInt ("maxpass", passcount);
			}
			win.SetActive (true);
			if (!canplay)
				win.GetComponent<AudioSource> ().enabled = false;
			win_ui.SetActive (true);

		} else if (isgameover) {
			lost.SetActive (true);
			if (!canplay)
				lost.GetComponent<AudioSource> ().enabled = false;
			lost_ui.SetActive (true);
		}
		PlayerPrefs.SetInt ("canplay",canplay? 1:0);
		PlayerPrefs.Save ();
	}
	//move右上左下
	public void changeDir ()
	{
		// Expects move_mode from 0 to 3 and at least four imageDir entries. Only the entry
		// matching the mode stays active.
		i = playmove.move_mode;
		for (j = 0; j < 4; j++) {
			if (j != i) {
				imageDir [j].SetActive (false);

			} else {
				imageDir [i].SetActive (true);

			}
		}
	}
	IEnumerator timeRun ()
	{
		// The flags are checked only before each wait, so the counter can rise once more after the
		// level ends. gameOver has already saved the earlier value.
		while (isgameover==false && iswin==false) {
			yield return new WaitForSeconds (1.0f);
			nowtime_num ++;
			nowTime.text = "" + nowtime_num;
		}
	}
	public void setAudio(){
		if (!canplay) {
			myaudio.enabled = false;
		} else {
			myaudio.enabled =true;
		}
	}
	public void changeAudio(){
		if (audiochange) {
			canplay = canplay ? false : true;
			setAudio ();
			Debug.Log ("change");
		} else {
			audiochange = true;
		}
	}
	public void next(){
		PlayerPrefs.SetInt ("canplay",canplay? 1:0);
		waitImage.GetComponent<Image>().enabled = true;
		// Loads build index passcount + 1, so passcount must equal this scene's build index.
		Application.LoadLevelAsync (passcount+1);
	}
	public void quit(){
		waitImage.GetComponent<Image>().enabled = true;
		Application.Quit ();
	}
	public void again(){
		PlayerPrefs.SetInt ("canplay",canplay? 1:0);
		Application.LoadLevel (Application.loadedLevel);
	}
	public void back(){
		PlayerPrefs.SetInt ("canplay",canplay? 1:0);
		PlayerPrefs.Save ();
		waitImage.GetComponent<Image>().enabled = true;
		Application.LoadLevelAsync (0);
	}
}
