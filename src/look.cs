using UnityEngine;

	public class look : MonoBehaviour
	{
	
		private Vector3 targetDir;
		private Vector3 right;
		void Start ()
		{
			right = transform.right;
		}
		void Update ()
		{
		targetDir = Camera.main.ScreenToWorldPoint (Input.mousePosition) - transform.position;
		targetDir.z = 0;
		// Signed, so a pointer below the start direction turns the object clockwise.
		transform.rotation = Quaternion.Euler (0, 0, Vector3.SignedAngle (right, targetDir, Vector3.forward));
		}
}
