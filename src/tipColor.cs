using UnityEngine;

	/// <summary>
	/// The menu's tip: opaque each time it is enabled; once ischanged is set it fades out and hides
	/// itself.
	/// </summary>
	public class tipColor : MonoBehaviour
	{
		public bool ischanged;

		void OnEnable ()
		{
			SpriteRenderer sprite = GetComponent<SpriteRenderer> ();
			sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, 1);
		}
		void Update ()
		{
			if (ischanged) {
				SpriteRenderer sprite = GetComponent<SpriteRenderer> ();
				Color color = sprite.color;
				color.a -= Time.deltaTime;
				sprite.color = color;
				if (color.a <= 0) {
					ischanged = false;
					gameObject.SetActive (false);
				}
			}
		}
}
