using UnityEngine;

public class jetPack2 : MonoBehaviour {

	/// <summary>
	/// Seconds of play, kept across sessions through the TimePlayed key.
	/// </summary>
	public float timePlayed;
	public GameObject jetPackUI;
	void Start () {
		if (PlayerPrefs.HasKey ("TimePlayed")) {
			timePlayed = PlayerPrefs.GetInt ("TimePlayed");
		}

	}

	public void flyButton(){
		if (timePlayed >= 300) {
			jetPackUI.SetActive(true);
		}else{
			// Rounds up, so 61 s is shown as 2 minutes.
			MobileNativeMessage msg = new MobileNativeMessage("Sorry", "Jetpacks are only available to users who have played over 5 minutes of SkyBlock! You have currently played " + Mathf.Ceil (timePlayed / 60).ToString() + " minutes!");
		}
	}

	void OnApplicationQuit(){
		// Saved on quit and on pause, truncated to whole seconds.
		PlayerPrefs.SetInt ("TimePlayed", (int)timePlayed);
	}

	void OnApplicationPause(bool paused){
		// A mobile app in the background can be closed with no quit event.
		if (paused)
			OnApplicationQuit();
	}
	
	void Update () {
		timePlayed += Time.deltaTime;
	}
}
