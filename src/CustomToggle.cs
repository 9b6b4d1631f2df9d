/*
 * Holds a parameterless OnClick UnityEvent that the Inspector can serialize and wire.
 */
using UnityEngine;

public class CustomToggle : MonoBehaviour {

	[System.Serializable]
	public class myToggleEvent : UnityEngine.Events.UnityEvent { }
	[SerializeField]
	public myToggleEvent OnClick;
}
