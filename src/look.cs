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
		targetDir = Input.mousePosition - transform.position;
		// Vector3.Angle returns 0 to 180 degrees with no sign, so the turn is always
		// counterclockwise from the start.
		transform.rotation = Quaternion.Euler (0, 0, Vector3.Angle (targetDir, right));
		}
}
