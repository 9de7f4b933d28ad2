// Stand-in for the Flurry analytics plug-in (FlurryAndroid): records sessions and events.
using System.Collections.Generic;

public static class FlurryAndroid
{
    public static readonly List<string> log = new List<string>();
    public static void onStartSession(string apiKey) { log.Add("start session"); }
    public static void onEndSession() { log.Add("end session"); }
    public static void logEvent(string eventName, bool isTimed) { log.Add(eventName); }
}
