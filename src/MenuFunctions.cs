/*
 * Scene switches for menu buttons. Leaving Main for MineCart, MineRun or Menu2 first saves the
 * world as Map1, which Player loads again when Main starts. PlaySkyBlock asks the Ads object for a
 * rewarded video before loading Main.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class MenuFunctions : MonoBehaviour {

    public void PlaySkyBlock()
    {
        GameObject.Find("Ads").GetComponent<Ads>().ShowVideoAd();
        SceneManager.LoadScene("Main");
    }

    public void PlayMineCart()
    {
        if(SceneManager.GetActiveScene().name == "Main"){
            // The save comes before the unload so the blocks are written while Main still exists.
            WorldSerializer.SaveMap ("Map1");
            SceneManager.UnloadSceneAsync("Main");
        }
        SceneManager.LoadScene("MineCart");
    }

    public void PlayMineRun()
    {
      if(SceneManager.GetActiveScene().name == "Main"){
           WorldSerializer.SaveMap ("Map1");
           SceneManager.UnloadSceneAsync("Main");
       }
       SceneManager.LoadScene("MineRun");
    }

    public void changeSkin()
    {
        SceneManager.LoadScene("CharDesign");
    }
    public void changeTexture()
    {
        SceneManager.LoadScene("TexturePack");
    }

    public void Menu2()
    {
      if(SceneManager.GetActiveScene().name == "Main"){
           WorldSerializer.SaveMap ("Map1");
           SceneManager.UnloadSceneAsync("Main");
       }
        SceneManager.LoadScene("Menu2");
    }
}
