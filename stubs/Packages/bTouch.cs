// Replacement for the bTouch package: keeps each button key's touch state as its setters say.
using System.Collections.Generic;

public static class bTouch
{
	static HashSet<string> touching = new HashSet<string>(), pressed = new HashSet<string>();
	static Dictionary<string, bool> upState = new Dictionary<string, bool>();

	/// <summary>The key is held.</summary>
	public static void SetTouch(string key) { touching.Add(key); }
	/// <summary>The key is held on the button itself.</summary>
	public static void SetTouchState(string key) { pressed.Add(key); }
	/// <summary>The key is let go.</summary>
	public static void SetTouchUp(string key) { touching.Remove(key); pressed.Remove(key); }
	/// <summary>Whether the release counts as a press of the button.</summary>
	public static void SetTouchUpState(string key, bool state) { upState[key] = state; }

	public static bool GetTouch(string key) { return touching.Contains(key); }
	public static bool GetTouchState(string key) { return pressed.Contains(key); }
	public static bool GetTouchUpState(string key) { return upState.TryGetValue(key, out bool s) && s; }
}
