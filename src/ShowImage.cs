/*
 * Shows one of the NewTexture sprites on theImage for a set number of seconds, then hides it.
 * showImage starts the countdown and Update counts it down. Start shows sprite 1 for 5 seconds. A
 * call made while an image is showing replaces the sprite and restarts the timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowImage : MonoBehaviour {

    public GameObject theImage;
    public Sprite[] NewTexture;

    public bool showing;
    public float timeC;

    int gameStart;


    // Use this for initialization
    void Start () {
        if (gameStart == 0)
        {
            showImage(5.0f, 1);
        }
    }

    public void showImage(float length, int imgnum)
    {
        theImage.SetActive(true);
        // imgnum indexes NewTexture directly, so it must be below its length.
        theImage.GetComponent<Image>().sprite = NewTexture[imgnum];
        timeC = length;
        showing = true;
    }

    // Update is called once per frame
    void Update () {
	
        if(showing == true)
        {
            timeC = timeC - Time.deltaTime;
            if(timeC <= 0)
            {
                showing = false;
                theImage.SetActive(false);
                gameStart = 1;
            }
        }
	}
}
