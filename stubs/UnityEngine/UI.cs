// Stands in for the Unity engine's UI (UnityEngine.UI): not Unity's code, only what the scripts call.
namespace UnityEngine.UI
{
	public class Button : Component
	{
		public bool interactable = true;
	}

	public class Toggle : Component
	{
		public bool isOn;
	}
}
