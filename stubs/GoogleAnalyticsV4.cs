// Stand-in for Google Analytics V4: each logged event is printed and kept in order.
using System.Collections.Generic;
using UnityEngine;
public class GoogleAnalyticsV4 : MonoBehaviour {
	public List<EventHitBuilder> events = new List<EventHitBuilder>();
	/// <summary>
	/// Starts nothing here, unlike the plugin, which begins a new analytics session.
	/// </summary>
	public void StartSession() { }
	public void LogEvent(EventHitBuilder e) {
		Debug.Log("GA event: " + e.category + " / " + e.action + " / " + e.label + " / " + e.value);
		events.Add(e);
	}
}
public class EventHitBuilder {
	public string category, action, label;
	public long value;
	public EventHitBuilder SetEventCategory(string s) { category = s; return this; }
	public EventHitBuilder SetEventAction(string s) { action = s; return this; }
	public EventHitBuilder SetEventLabel(string s) { label = s; return this; }
	public EventHitBuilder SetEventValue(long v) { value = v; return this; }
	public EventHitBuilder Validate() { return string.IsNullOrEmpty(category) || string.IsNullOrEmpty(action) ? null : this; }
}
