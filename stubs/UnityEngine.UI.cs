// Stand-in for Unity's UI (UnityEngine.UI): only the members that src/ calls, and the Toggle's
// listeners that a scene adds.
using System;

namespace UnityEngine.UI
{
	public class Text : Component { public string text = ""; }
	public class Image : Behaviour { }

	/// <summary>Calls the scene's listeners when isOn changes.</summary>
	public class Toggle : Behaviour
	{
		public Action<bool> onValueChanged;
		bool on = true;
		public bool isOn {
			get { return on; }
			set {
				if (on != value) {
					on = value;
					onValueChanged?.Invoke (value);
				}
			}
		}
	}
}
