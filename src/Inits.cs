using UnityEngine;
using UnityEngine.Analytics;
using S_Inventory;

public class Inits : MonoBehaviour
{

  private float counter;
  private bool initDone;

  public Transform theitem;
  public GameObject forestPanel;
  public GameObject forestText;

  private InventoryManager InvManager;
  private bool counting = true;

  void Start()
  {
    InvManager = GameObject.Find("InventoryManagerC#").GetComponent<InventoryManager>();
  }

  public void TreeTap()
  {
    MobileNativeMessage msg = new MobileNativeMessage("Hey", "To gather wood go through the FOREST portal!");
  }

  public void analytic(string x)
  {
    Analytics.CustomEvent(x);
  }

  public void TeleportToForest()
  {
    // This needs an object named FPTouchPlayer and moves it to fixed forest coordinates.
    GameObject.Find("FPTouchPlayer").transform.position = new Vector3(75f,16f,-160f);
    forestPanel.SetActive(false);
    forestText.SetActive(true);
  }

  void Update()
  {

    // Init runs at most once, about one second after start, and only while the "Inited" key is
    // absent. initDone stops it repeating.
    if(counting && !PlayerPrefs.HasKey("Inited"))
    {
      counter += Time.deltaTime;
      if(counter >= 1f && !initDone)
      {
        initDone = true;
         Init();
      }
    }
  }

  // The first run gives the starting item and sets "Inited", so it is given only once.
  void Init()
  {
    InvManager.AddItem(theitem, true);
    PlayerPrefs.SetInt("Inited", 1);
  }
}
