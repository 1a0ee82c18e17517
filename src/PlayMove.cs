/*
 * Drag movement for the player. A press records the offset between the scaled pointer position and
 * the player, and while the button is held the player sits at the scaled pointer minus that
 * offset, so it moves with the drag without jumping. move_mode mirrors the x axis (1), the y axis
 * (2) or both (3).
 */
using UnityEngine;

	public class PlayMove : MonoBehaviour
	{
		private Transform mytransform;
		public Camera mainCam;
		public float movenum = 0.01f;
		public int move_mode = 0;
		private Vector3 mouseP;
		private Vector3 disP;
		public GameObject lost;
		public GameObject normal;
		public bool isdie;
		public bool iswin;
		void Start ()
		{
			mytransform = transform;
			// At 800 pixels wide the factor stays 0.01, and at 1600 it becomes 0.005, so a
			// full-width drag covers about 8 world units on any screen.
			movenum = movenum * 800 / Screen.width;
			mytransform.localScale = new Vector3 (1.05f, 1.05f, 1);
		}
		void Update ()
		{
			if (!isdie && !iswin) {

				if (Input.GetMouseButtonDown (0)) {
					// The mirroring here must match the one in Move, or the offset would not
					// cancel and the player would jump on press.
					mouseP = Input.mousePosition * movenum;
					if (move_mode == 1) {
					mouseP = new Vector3 (-mouseP.x, mouseP.y, mouseP.z);
					} else if (move_mode == 2) {
					mouseP = new Vector3 (mouseP.x, -mouseP.y, mouseP.z);
					} else if (move_mode == 3) {
				mouseP = new Vector3 (-mouseP.x, -mouseP.y, mouseP.z);
					}
					disP = mouseP - mytransform.position;
				}
				Move ();
			} else if (isdie) {
				lost.SetActive (true);
				normal.SetActive (false);
			}
		}
		public void Move ()
		{
			// A second touch stops movement.
			if (Input.GetMouseButton (0) && Input.touchCount < 2) {
				if (move_mode == 1) {
				mytransform.position = new Vector3 (-Input.mousePosition.x, Input.mousePosition.y, 0) * movenum - disP;
				} else if (move_mode == 2) {
				mytransform.position = new Vector3 (Input.mousePosition.x, -Input.mousePosition.y, 0) * movenum - disP;
				} else if (move_mode == 3) {
					mytransform.position = -Input.mousePosition * movenum - disP;
				} else {
					mytransform.position = Input.mousePosition * movenum - disP;
				}
			}
		
		}
}
