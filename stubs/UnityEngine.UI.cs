// Stand-in for Unity's UI and event types (UnityEngine.UI, UnityEngine.Events): state only, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }
	public class Image : Behaviour { public Sprite sprite; public float fillAmount = 1; }
	public class Button : Behaviour { public bool interactable = true; }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
	}
}
