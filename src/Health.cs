/*
 * Tracks a health value up to 1.0, shown as the x scale of a health bar, and a fish count kept in
 * the Fish PlayerPrefs key. Health drops by 0.01 every 3 seconds. Eating a fish raises it by 0.1,
 * capped at 1.0, and costs one fish. catchFish, which Player calls when fishing succeeds, adds one
 * fish.
 */
using UnityEngine;
using UnityEngine.UI;

public class Health : MonoBehaviour {

    public float health = 1.0f;
    public float timeC;
    public GameObject healthBar;
    public Text fishC;

    // Use this for initialization
    void Start () {
	// New players start with 5 fish.
	if(!PlayerPrefs.HasKey("Fish"))
	{
	    PlayerPrefs.SetInt("Fish", 5);
	}
        fishC.text = PlayerPrefs.GetInt("Fish").ToString();
	}

    public void eatFish()
    {
        if (PlayerPrefs.GetInt("Fish") > 0)
        {
            health = health + 0.1f;
            PlayerPrefs.SetInt("Fish", PlayerPrefs.GetInt("Fish")-1);
            fishC.text = PlayerPrefs.GetInt("Fish").ToString();
            // Example: 0.95 + 0.1 = 1.05 is clamped to 1.0.
            if (health > 1.0f)
            {
                health = 1.0f;
            }
            healthBar.transform.localScale = new Vector3(health, 0.2f, 1);
        }
    }

    public void catchFish()
    {
      PlayerPrefs.SetInt("Fish", PlayerPrefs.GetInt("Fish")+1);
      fishC.text = PlayerPrefs.GetInt("Fish").ToString();
    }

	// Update is called once per frame
	void Update () {
	timeC = timeC + Time.deltaTime;
        if(timeC >= 3.0f)
        {
            timeC = 0.0f;
            // Decay stops once health falls below 0.02, so it never goes under zero.
            if(health >= 0.02f)
            {
                health = health - 0.01f;
                healthBar.transform.localScale = new Vector3(health, 0.2f, 1);
            }
        }
	}
}
