/*
 * Shows thePanel and saves the world as Map1 when passed 1. Any other value hides the panel
 * without saving.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GetCoins : MonoBehaviour {

    public GameObject thePanel;

    public void MenuOpenClose(int i)
    {
        if (i == 1)
        {
            thePanel.SetActive(true);
            WorldSerializer.SaveMap ("Map1");
        }
        else
        {
            thePanel.SetActive(false);
        }


    }
}
