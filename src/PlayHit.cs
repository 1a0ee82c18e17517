/*
 * Ends the level for the player object this is attached under. It loses when the parent leaves a
 * fixed box or touches a "pass"-tagged object, and wins on touching a "gold"-tagged object. Either
 * way it sets the matching flags on PlayMove and GameController, then calls gameOver.
 */
using UnityEngine;

	public class PlayHit : MonoBehaviour
	{
	
		public PlayMove playmove;
		public GameController gamecol;
		public Transform mytransform;
		public Transform parenttransform;

		void Start ()
		{
			mytransform = transform;
			parenttransform = mytransform.parent;
			playmove = GameObject.Find ("Player").GetComponent<PlayMove> ();
			gamecol = GameObject.Find ("GameController").GetComponent<GameController> ();
		}
		void Update ()
		{
			// The allowed box is x from -2.7 to 3.15 and y from -2.15 to 1.8. This is checked
			// every frame, so lost and gameOver repeat each frame while outside it.
			if(parenttransform.position.y >1.8f||parenttransform.position.y <-2.15f||parenttransform.position.x<-2.7f||parenttransform.position.x>3.15f){
			lost();
			}
		}
		void OnCollisionEnter2D (Collision2D coll)
		{
			over (coll);
		}
		/// <summary>
		/// Leaving a contact is checked too, so sliding off a wall still ends the level.
		/// </summary>
		void OnCollisionExit2D (Collision2D coll)
		{
			over (coll);
		}
		void over (Collision2D coll)
		{
			if (coll.gameObject.tag == "pass") {
				lost ();
			// Stops the camera's music once the outcome is set.
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<AudioSource> ().enabled = false;
			} else if (coll.gameObject.tag == "gold") {
				win ();
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<AudioSource> ().enabled = false;
			}
		}
		void win ()
		{
			playmove.iswin = true;
			gamecol.iswin = true;
			gamecol.gameOver ();
			Debug.Log ("win");
		}
		void lost ()
		{
			playmove.isdie = true;
			gamecol.isgameover = true;
			gamecol.gameOver ();
			Debug.Log ("die");
		}
}
