/*
 * Runs a spinning block lottery that Update drives in two phases, switched by spin. While
 * spinning, a random block texture is shown every 0.05 s. Stop freezes on the last pick, and
 * Update then adds copies of that block to the inventory before resetting and hiding this object.
 */
using UnityEngine;
using S_Inventory;

public class SpinGame : MonoBehaviour {

	Equipt equipt;
	public GameObject blockimg;
	public GameObject levelUpBlock;
	InventoryManager InvManager;
	Transform itemA;
	Player player;
	float count;
	int given;
	int randBlock;
	bool spin = true;
	
	public void playBlockGame(){
		// Opening the game needs newcount of at least 60, and Stop sets it back to 0.
		if (GameObject.Find ("FPTouchPlayer").GetComponent<Player>().newcount >= 60) {
			levelUpBlock.SetActive(true);
		}else{
			Init();
			levelUpBlock.SetActive(false);
			gameObject.SetActive(false);
			MobileNativeMessage msg = new MobileNativeMessage("Sorry", "You can only play the block game every 1 minute!");
		}
	}
	
	public void Init(){
		given = 0;
		spin = true;
		count = 0;
		levelUpBlock.SetActive(false);
	}
	
	void Start () {
		InvManager = GameObject.Find ("InventoryManagerC#").GetComponent<InventoryManager>();
		player = GameObject.Find ("FPTouchPlayer").GetComponent<Player>();
		equipt = GameObject.Find ("FPTouchPlayer").GetComponent<Equipt>();
	}
	
	
	
	void Update(){
		count += Time.deltaTime;
		if (count >= 0.05f && spin) {
			count = 0;
			// The integer overload excludes 20, so the index is 1 to 19, and the same index is
			// later used in player.blocks.
			randBlock = Random.Range (1, 20);
			blockimg.GetComponent<UnityEngine.UI.RawImage>().texture = equipt.blocks [randBlock];

		}
		// The if-branch is checked first, so given runs from 0 to 4 and adds five items; the reset
		// branch fires once given is 5.
		if (!spin && count >= 0.1f && given <= 4) {
			count = 0;
			given ++;
			itemA = Instantiate (player.blocks [randBlock]).transform;
			InvManager.AddItem(itemA, true);
		}else if (!spin && count >= 0.1f && given >= 4){
			Init();
			levelUpBlock.SetActive(false);
			gameObject.SetActive(false);
		}
		
	}
	
	public void Stop(){

		GameObject.Find ("FPTouchPlayer").GetComponent<Player>().newcount = 0;
		spin = false;
		count = 0;
		
		// advert
		if (Random.Range(1, 6) == 2 && UnityEngine.Advertisements.Advertisement.IsReady("video")){
			GameObject.Find ("FPTouchPlayer").GetComponent<Ads>().ShowSkippableVideoAd(45);
		}else{
			GameObject.Find ("FPTouchPlayer").GetComponent<Ads>().ShowInterstitial(45);
		}
		UnityEngine.Analytics.Analytics.CustomEvent ("playedSpinGame");
		
	}
	
	
}
