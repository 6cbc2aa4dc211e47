/*
 * Switches the TrackCart on this object between riding and parked, and gives a rainbow pickaxe on
 * the third finished ride. enableCart puts the cart on track1 and frees its Rigidbody. disableCart
 * turns the cart off, freezes it and counts the ride in the Rides PlayerPrefs key. enableImage and
 * disableImage toggle coasterAd.
 */
using UnityEngine;
using ZenFulcrum.Track;

public class EnableCart : MonoBehaviour {
  public Track track1;
  public GameObject coasterAd;
  public Transform rainbowPickaxe;
  S_Inventory.InventoryManager InvManager;

  void Start()
  {
    // The inventory manager is found by name here, so disableCart relies on Start having run.
    InvManager = GameObject.Find("InventoryManagerC#").GetComponent<S_Inventory.InventoryManager>();
  }
  public void enableCart(){
    gameObject.GetComponent<TrackCart>().enabled = true;
    gameObject.GetComponent<TrackCart>().CurrentTrack = track1;
    gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
  }

  public void disableCart(){
    gameObject.GetComponent<TrackCart>().enabled = false;
    gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
    PlayerPrefs.SetInt("Rides", PlayerPrefs.GetInt("Rides") + 1);
    // This is equality, not >=, so the pickaxe is given only once, when the counter goes from 2 to
    // 3.
    if (PlayerPrefs.GetInt("Rides") == 3)
    {
        InvManager.AddItem(rainbowPickaxe, true);
    }
  }

  public void disableImage(){
    coasterAd.SetActive(false);
  }

  public void enableImage()
  {
    coasterAd.SetActive(true);
  }
}
