/*
 * Records in the Played key whether this is the first launch, and counts down a 5-second label
 * before showing PLAY!. Played is 0 on the launch that first creates it and 1 on every later
 * Start. pressedButton sends first-time players to CharDesign and everyone else to Menu2.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class MENU : MonoBehaviour {


    public Text buttonText;
    float loading = 5.0f;

	// Use this for initialization
	void Start () {
      if (!PlayerPrefs.HasKey("Played")) {
          PlayerPrefs.SetInt("Played", 0);
      }else
      {
          PlayerPrefs.SetInt("Played", 1);
      }
	}

    // Update is called once per frame
    void Update () {
	   if (loading >= 0)
        {
            loading = loading - Time.deltaTime;
            // Example: after 1.3 s, loading is 3.7 and the label reads LOADING ... 4.
            buttonText.text = "LOADING ... " + Mathf.RoundToInt(loading);
        }else
        {
            buttonText.text = "PLAY!";
        }
	}

    public void pressedButton()
    {
        if(PlayerPrefs.GetInt("Played") == 0)
        {
            Application.LoadLevel("CharDesign");
        }else
        {
            Application.LoadLevel("Menu2");
        }
    }
}
