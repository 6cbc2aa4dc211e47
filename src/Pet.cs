/*
 * Lets the player buy and name a dog for 250 coins. Ownership and the name persist in the Dog and
 * DogName keys. At Start and after a purchase, an owned dog gets petTexture and its name is
 * written to buyText's TextMesh. Player opens panelP through OpenClose(1) when the pet is tapped
 * and no dog is owned.
 */
using UnityEngine;

using UnityEngine.UI;

public class Pet : MonoBehaviour {
  public Material petTexture;
  public GameObject dog;

  public GameObject buyText;
  public GameObject panelP;

  public Text dogName;
	// Use this for initialization
	void Start () {
    if(PlayerPrefs.GetInt("Dog") == 1){
      dog.GetComponent<Renderer>().material = petTexture;
      buyText.GetComponent<TextMesh>().text = PlayerPrefs.GetString("DogName");
    }
	}

  public void buyDog(){
    if(PlayerPrefs.GetInt("Coins") >= 250){
      GameObject.Find("Canvas").GetComponent<CoinManager>().RemoveCoins(250);
      PlayerPrefs.SetInt("Dog", 1);
      PlayerPrefs.SetString("DogName", dogName.text);
      panelP.SetActive(false);
    }
    // This runs even when the purchase check above failed, so a dog that was already owned is
    // simply redrawn.
    if(PlayerPrefs.GetInt("Dog") == 1){
      dog.GetComponent<Renderer>().material = petTexture;
      buyText.GetComponent<TextMesh>().text = PlayerPrefs.GetString("DogName").ToString();
    }
  }

  public void OpenClose(int i){
    if(i == 1){
      panelP.SetActive(true);
    }else{
      panelP.SetActive(false);
    }
  }

}
