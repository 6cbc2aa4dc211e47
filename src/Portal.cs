/*
 * Sends the player to the mine when they touch the portal. On collision with a Player-tagged
 * object, it saves the world as Map1, moves FPTouchPlayer to a fixed point and shows the mine
 * button. It also shows image 2 for 7 seconds and asks for an interstitial, which appears only if
 * 45 seconds have passed since the last timed ad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Portal : MonoBehaviour {

    public GameObject mineButton;
    // Use this for initialization
    void Start () {
        mineButton.SetActive(false);
	}

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            WorldSerializer.SaveMap("Map1");
            GameObject.Find("FPTouchPlayer").transform.position = new Vector3(140, 634, -9);
            mineButton.SetActive(true);
            GameObject.Find("Canvas").GetComponent<ShowImage>().showImage(7.0f,2);
            GameObject.Find("FPTouchPlayer").GetComponent<Ads>().ShowInterstitial(45.0f);
        }
    }
}
