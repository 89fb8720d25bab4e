// Stand-in for the UniRate plug-in, which asks for a rating after significant events: prints each
// event.
using System;

public class UniRate {
	public static UniRate Instance = new UniRate();

	public void LogEvent(bool isSignificantEvent) {
		Console.WriteLine("rate: event, significant " + isSignificantEvent);
	}
}
