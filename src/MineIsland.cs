/*
 * Refills a mine of 24 block objects with random textures every 15 seconds, and sells mine
 * upgrades for coins. MineLevel in PlayerPrefs runs from 1 to 4 and limits which texture indices
 * can be drawn. Each upgrade spends coins through the Canvas CoinManager. UpgradeMenu(1) opens the
 * upgrade panel and hides the buttons for levels already bought. When one of these blocks is
 * broken, Player reads its texture name back as a block index.
 */
using UnityEngine;
using UnityEngine.UI;

public class MineIsland : MonoBehaviour {

    /// <summary>
    /// Starts just over 15 so the first Update fills the mine at once.
    /// </summary>
    float timeCounter = 15.01f;

    public GameObject[] blocks;
    int RandBlock;
    public Texture[] itemTextures;

    public GameObject upgradeMineButton;
    public GameObject upgradeMinePanel;

    public GameObject[] buttonsU;

    public void UpgradeMine(int i)
    {
        // Level 2 costs 200 coins and checks only the balance. Levels 3 and 4 also require the
        // level just below.
        if(i == 1)
        {
            if(PlayerPrefs.GetInt("Coins") >= 200)
            {
                PlayerPrefs.SetInt("MineLevel", 2);
                GameObject.Find("Canvas").GetComponent<CoinManager>().RemoveCoins(200);
                // UpgradeMenu(2) closes the panel after a purchase.
                UpgradeMenu(2);
            }
        }

        if(i == 2)
        {
            if(PlayerPrefs.GetInt("Coins") >= 500 && PlayerPrefs.GetInt("MineLevel") == 2)
            {
                PlayerPrefs.SetInt("MineLevel", 3);
                GameObject.Find("Canvas").GetComponent<CoinManager>().RemoveCoins(500);
                UpgradeMenu(2);
            }
        }

        if (i == 3)
        {
            if (PlayerPrefs.GetInt("Coins") >= 1000 && PlayerPrefs.GetInt("MineLevel")==3)
            {
                PlayerPrefs.SetInt("MineLevel", 4);
                GameObject.Find("Canvas").GetComponent<CoinManager>().RemoveCoins(1000);
                UpgradeMenu(2);
            }
        }
    }

    public void UpgradeMenu(int i)
    {
        if (i == 1)
        {
            upgradeMineButton.SetActive(false);
            upgradeMinePanel.SetActive(true);


            // These are separate ifs, and each one hides every button up to the current level.
            if(PlayerPrefs.GetInt("MineLevel") == 2)
            {
                buttonsU[0].SetActive(false);
            }

            if (PlayerPrefs.GetInt("MineLevel") == 3)
            {
                buttonsU[0].SetActive(false);
                buttonsU[1].SetActive(false);
            }


            if (PlayerPrefs.GetInt("MineLevel") == 4)
            {
                buttonsU[0].SetActive(false);
                buttonsU[1].SetActive(false);
                buttonsU[2].SetActive(false);
            }

        }
        else
        {
            upgradeMineButton.SetActive(true);
            upgradeMinePanel.SetActive(false);
        }
    }

    // Use this for initialization
    void Start () {
        // A missing MineLevel starts at 1.
        if (!PlayerPrefs.HasKey("MineLevel"))
        {
            PlayerPrefs.SetInt("MineLevel", 1);
        }
    }
	
	// Update is called once per frame
	void Update () {
        timeCounter = timeCounter + Time.deltaTime;

        if(timeCounter >= 15.0f)
        {
            timeCounter = 0;

            // Assumes blocks holds at least 24 objects.
            for (int i = 0; i < 24; i++)
            {
                // Random.Range with ints excludes the upper bound, so draws are 1 to 19 and index
                // 0 of itemTextures is never picked.
                RandBlock = Random.Range(1, 20);

                if (PlayerPrefs.GetInt("MineLevel") == 1)
                {
                    // Level 1 redraws until the value is 1, 2 or 3.
                    while (RandBlock > 3)
                    {
                        RandBlock = Random.Range(1, 20);
                    }
                }
                if (PlayerPrefs.GetInt("MineLevel") == 2)
                {
                    // Level 2 allows only 1 to 4, 8, 10 and 12.
                    while (RandBlock == 5 || RandBlock == 6 || RandBlock == 7 || RandBlock == 9 || RandBlock == 11 || RandBlock > 12)
                    {
                        RandBlock = Random.Range(1, 20);
                    }
                }
                if (PlayerPrefs.GetInt("MineLevel") == 3)
                {
                    // Level 3 adds 6 and 7 to the level 2 set. Level 4 has no filter and allows
                    // all of 1 to 19.
                    while (RandBlock == 5  || RandBlock == 9 || RandBlock == 11 || RandBlock > 12)
                    {
                        RandBlock = Random.Range(1, 20);
                    }
                }

                // itemTextures must hold at least 20 entries. The MeshRenderer is turned back on
                // because Player hides a broken mine block instead of destroying it.
                blocks[i].GetComponent<Renderer>().material.mainTexture = itemTextures[RandBlock];
                blocks[i].GetComponent<MeshRenderer>().enabled = true;
            }
        }


	}
}
