// Stand-in for the Google Analytics plug-in: prints each event, the dispatch and the disposal.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {

	/// <summary>
	/// Events are only printed, never sent, unlike the plug-in, which sends them to Google
	/// Analytics.
	/// </summary>
	public void LogEvent(string category, string action, string label, long value) {
		Console.WriteLine("analytics: " + category + " / " + action + " / " + label + " / " + value);
	}

	public void LogEvent(EventHitBuilder builder) {
		Console.WriteLine("analytics: " + builder.category + " / " + builder.action);
	}

	public void DispatchHits() {
		Console.WriteLine("analytics: hits dispatched");
	}

	public void Dispose() {
		Console.WriteLine("analytics: disposed");
	}
}

public class EventHitBuilder {
	internal string category;
	internal string action;

	public EventHitBuilder SetEventCategory(string eventCategory) {
		category = eventCategory;
		return this;
	}

	public EventHitBuilder SetEventAction(string eventAction) {
		action = eventAction;
		return this;
	}
}
