// Stand-in for the phone's services that GameVO calls: ads, the store's rating prompt, social
// sharing, the buy prompt with its purchase, and the full-screen movie player. Each call prints
// one line saying what was asked.
using UnityEngine;

public static class PhoneServices
{
	public static void ShowAd() { Engine.Print("service ad"); }

	public static void AskForRating() { Engine.Print("service rating prompt"); }

	public static void Share(int network, string message) { Engine.Print("service share network " + network + ": " + message); }

	public static void Alert(string message) { Engine.Print("service alert " + message); }

	// The store never answers paid here.
	public static bool Buy(string item)
	{
		Engine.Print("service buy prompt " + item);
		return false;
	}

	// Plays nothing, then tells the named scene object that the movie ended, as the phone does.
	public static void PlayFullScreenMovie(string file, string callbackObject, string callbackMethod)
	{
		Engine.Print("service movie " + file);
		GameObject target = GameObject.Find(callbackObject);
		if (target) target.SendMessage(callbackMethod);
	}
}
