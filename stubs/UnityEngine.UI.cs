// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): the fields
// the game sets. A Button also names the handler it is wired to, as a scene wires onClick.
using UnityEngine;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public Component target;
		public string method;
		public int? argument;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour { }
}
