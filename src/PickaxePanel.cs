/*
 * Offers a reward item for watching a rewarded video. watchVideoAd asks Ads on the FPTouchPlayer
 * to show the video, then adds itemA to the inventory, closes the panel and logs RewardedVid. The
 * item is added right after the show request, whatever the video's result.
 */
using UnityEngine;
using UnityEngine.Analytics;
using S_Inventory;

public class PickaxePanel : MonoBehaviour {
  public GameObject pickaxePanel;
      public Transform itemA;

  InventoryManager InvManager;

  void Start()
  {
    InvManager = GameObject.Find("InventoryManagerC#").GetComponent<S_Inventory.InventoryManager>();
  }

  public void closePanel(){
    pickaxePanel.SetActive(false);
  }

  public void watchVideoAd(){
    GameObject.Find("FPTouchPlayer").GetComponent<Ads>().ShowVideoAd();
    InvManager.AddItem(itemA, true);
      pickaxePanel.SetActive(false);

      Analytics.CustomEvent("RewardedVid");
  }

}
