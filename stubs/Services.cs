// Stand-in of the sign-in, leaderboard, advert and social services that the game only messages
// (googlePlay, highscores, the advert objects, iOSNative), written for this project: they are not
// rebuilt, and each call this takes is printed as OBJECT METHOD [ARG].
using UnityEngine;

public class nativeServices : MonoBehaviour
{
	void postScore(int score) { Say("postScore", score); }
	void unlockAch(string id) { Say("unlockAch", id); }
	void showAch() { Say("showAch", null); }
	void showAd() { Say("showAd", null); }
	void loadAd() { Say("loadAd", null); }
	void showSoc(bool show) { Say("showSoc", show); }

	void Say(string method, object arg) { Host.output(name + " " + method + (arg == null ? "" : " " + arg)); }
}
