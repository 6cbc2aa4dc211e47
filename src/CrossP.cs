/*
 * Opens the game's store page through Application.OpenURL and records a CrossP analytics event.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class CrossP : MonoBehaviour {
    public void loadApp()
    {
      Application.OpenURL("market://details?id=com.example.crossgame");
      Analytics.CustomEvent("CrossP");
    }
}
