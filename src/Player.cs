/*
 * Handles mining, fishing, tree chopping and block placing for the first-person touch player, and
 * saves the voxel world. Holding on a Voxel, Voxel2, Tree or Water object fills a loading bar up
 * to equipt.breaktime, then gives items, coins and XP. Moving the aim cancels the hold. A short
 * tap on a Voxel with a matching block selected places that block on the hit face. The world loads
 * from Map1 when Start runs in Main, and saves every 30 seconds. After the first timed save, it
 * also saves on quit or pause.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

using UnityEngine.Analytics;
using S_Inventory;
using UnityEngine.EventSystems;

public class Player : MonoBehaviour {

    /// <summary>
    /// Shared result of the latest raycast from castHit or castHitName. The Voxel2, Tree and Water
    /// branches read its collider.
    /// </summary>
    RaycastHit hit;
    /// <summary>
    /// Aim point just inside the block under the cursor, taken when a hold starts and after each
    /// break. Used to detect aim movement.
    /// </summary>
    Vector3 tempVec;
    Vector3 newVec;


    public Transform itemA;
    public Transform pickAxe;

    InventoryManager InvManager;
    SkillBar skillbar;
    Equipt equipt;
    /// <summary>
    /// Set only by the timed save, so quitting within the first 30 seconds does not write Map1.
    /// </summary>
    bool saveonQuit;

    public bool breaking;
    public float newcount = 60;

    public GameObject loadingBar;
    public GameObject mineButton;

    public GameObject[] blocks;

    public GameObject forestPanel;
    public GameObject forestText;
    public GameObject pickAxeB;

    private float saveTimer;
    Animator arm;

    /// <summary>
    /// Used when the player falls below y = -20. It hides the mine button and resets the joystick
    /// before moving the player to a fixed surface point.
    /// </summary>
    public void TeleportToSurface()
    {
      mineButton.SetActive(false);
      GameObject.Find("FPTouchController").GetComponent<FPTouchController>().fixJoyStick();
      this.gameObject.transform.position = new Vector3(14.67f,16.08f,-4.33f);
    }

    void Start()
    {
        // Keeps the chunk parent alive across scene loads.
        DontDestroyOnLoad(GameObject.Find("CHUNKPARENT"));
        // The world saved as Map1 comes back when the game starts in Main.
        if (SceneManager.GetActiveScene().name == "Main")
            StartCoroutine(WorldSerializer.LoadMap("Map1"));
        PlayerPrefs.SetInt("CraftingOpen", 0);
        arm = GameObject.Find("ARM").GetComponent<Animator>();
        InvManager = GameObject.Find("InventoryManagerC#").GetComponent<InventoryManager>();
        skillbar = GameObject.Find("SkillBarC#").GetComponent<SkillBar>();
        equipt = gameObject.GetComponent<Equipt>();
    }

    /// <summary>
    /// Casts up to 6 units from the cursor. With Build true it returns a point half a unit outside
    /// the hit surface along its normal, the empty cell to fill. Otherwise it returns a point half
    /// a unit inside, the block being hit. A miss returns Vector3.zero.
    /// </summary>
    Vector3 castHit(bool Build)
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit, 6))
        {
            if (Build)
            {
                return (hit.point + (hit.normal * 0.5F));
            }
            else
            {
                return (hit.point + (hit.normal * -0.5F));
            }
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Returns the tag of the object under the cursor within 6 units, or FALSE on a miss. Each call
    /// casts again and overwrites hit.
    /// </summary>
    string castHitName()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit, 6))
        {
            return hit.collider.gameObject.tag;
        }
        return "FALSE";
    }

  void OnApplicationQuit()
  {
    if(saveonQuit == true)
    {
       WorldSerializer.SaveMap("Map1");
    }
  }

  void OnApplicationPause(bool paused)
  {
    // A mobile app in the background can be closed with no quit event.
    if(paused)
    {
      OnApplicationQuit();
    }
  }

    /// <summary>
    /// Sets the bar's x scale, with 0 meaning empty and 1 meaning full; y and z stay fixed.
    /// </summary>
    void setLoadingBar(float x)
    {
        newVec = new Vector3(x, 0.03f, 1);
        loadingBar.transform.localScale = newVec;
    }
    /// <summary>
    /// True while a hold on a breakable object is in progress.
    /// </summary>
    bool mouseDown;
    /// <summary>
    /// Set after a break so the release that ends a long hold is not taken as a build tap.
    /// </summary>
    bool secondRun;
    /// <summary>
    /// Seconds held on the current target. It resets after each break, on a cancel and on release.
    /// </summary>
    float mouseDownFloat;
    

    void Update()
    {
        newcount += Time.deltaTime;

        // Example: saveTimer grows by deltaTime until it reaches 30, then a save runs and the
        // timer restarts at 0.
        if(saveTimer >= 30 )
        {
          saveonQuit = true;
           WorldSerializer.SaveMap("Map1");
           saveTimer = 0;
        }else{
          saveTimer = saveTimer + Time.deltaTime;
        }

        Vector3 pos = this.transform.position;
        if(pos.y <= -20)
        {
          TeleportToSurface();
        }
        //MOBILE INPUT
        if (mouseDown)
        {
            arm.enabled = true;
            mouseDownFloat += Time.deltaTime;
            // Example: with a breaktime of 2 and 0.5 s held, the bar shows 0.25.
            setLoadingBar(mouseDownFloat / equipt.breaktime);
            breaking = true;
            // Look sensitivity is 2 while breaking, 5 after a cancel and 7 after release.
            GameObject.Find("FPTouchController").GetComponent<FPTouchController>().Sensitivity = new Vector2(2.0f, 2.0f);

            //MOVING CAMERA
            if (Vector3.Distance(castHit(false), tempVec) >= 0.2F)
            {
                mouseDown = false;
                mouseDownFloat = 0;
                setLoadingBar(0);
                arm.enabled = false;
                breaking = false;
                GameObject.Find("FPTouchController").GetComponent<FPTouchController>().Sensitivity = new Vector2(5.0f, 5.0f);
            }

            //BREAKING
            if (mouseDownFloat >= equipt.breaktime)
            {
                //PICK UP BLOCKS
                if (castHitName() == "Voxel" || castHitName() == "Tree" || castHitName() == "Voxel2" || castHitName() == "Water")
                {
                    if (castHitName() == "Voxel")
                    {

                    // The block's world index picks the prefab, so blocks must be ordered by block
                    // index.
                    int itemindex = World.GetBlock(tempVec).index;
                        World.SetBlock(tempVec, Block.air);
                        itemA = Instantiate(blocks[itemindex]).transform;
                        InvManager.AddItem(itemA, true);
                        GameObject.Find("Canvas").GetComponent<CoinManager>().AddCoins(1);
                        GetComponent<Level>().AddXP(3);

                    }
                    else if (castHitName() == "Voxel2")
                    {
                    // Mine blocks carry their type only in the texture name, which must parse as
                    // an index into blocks. The object is hidden rather than destroyed so
                    // MineIsland can refill it.
                    int block = int.Parse(hit.collider.gameObject.GetComponent<Renderer>().material.mainTexture.name);
                        hit.collider.gameObject.GetComponent<MeshRenderer>().enabled = false;
                        itemA = Instantiate(blocks[block]).transform;
                        GameObject.Find("Canvas").GetComponent<CoinManager>().AddCoins(1);
                        InvManager.AddItem(itemA, true);
                        GetComponent<Level>().AddXP(4);
                    }
                    else if (castHitName() == "Water")
                    {
                        // Range(1, 4) gives 1, 2 or 3, so a fish is caught one time in three.
                        if (Random.Range(1, 4) == 1)
                        {
                            MobileNativeMessage message = new MobileNativeMessage("Great", "You caught a fish!");
                            GameObject.Find("HealthBar").GetComponent<Health>().catchFish();
                        }
                        else
                        {
                            MobileNativeMessage message = new MobileNativeMessage("Sorry", "You did not manage to catch a fish. Try again!");
                        }
                    }else if(castHitName() == "Tree")
                    {
                    // A tree gives two separate wood instances.
                    int itemindex = Block.wood.index;
                        itemA = Instantiate(blocks[itemindex]).transform;
                        InvManager.AddItem(itemA, true);
                        itemA = Instantiate(blocks[itemindex]).transform;
                        InvManager.AddItem(itemA, true);
                        hit.collider.gameObject.GetComponent<Tree>().Broken();
                        GetComponent<Level>().AddXP(5);
                        PlayerPrefs.SetInt("TreesCut", PlayerPrefs.GetInt("TreesCut")+1);
                        if (forestText.activeSelf)
                        {
                          // Example: after 7 trees, the text reads CHOP DOWN 3 MORE TREES!
                          forestText.GetComponent<Text>().text = "CHOP DOWN " + (10 - PlayerPrefs.GetInt("TreesCut")).ToString() + " MORE TREES!";

                        }
                        // This is equality, so the pickaxe reward fires once, on the tenth tree.
                        if(PlayerPrefs.GetInt("TreesCut") == 10)
                        {
                          Analytics.CustomEvent("TreeQuestFinished");
                          Transform itemA2;
                          itemA2 = Instantiate(pickAxeB).transform;
                          InvManager.AddItem(itemA2, true);
                          forestText.SetActive(false);
                          MobileNativeMessage message = new MobileNativeMessage("AWESOME!", "You have just received a pickaxe for chopping down 10 trees! You can now leave through the portal!");
                        }
                    }
                }
                // The target is taken again, so holding on continues mining the next block without
                // a new press.
                tempVec = castHit(false);
                mouseDownFloat = 0;
                secondRun = true;
            }
        }
        if (Input.GetMouseButtonDown(0))
        {
            // Presses in the bottom 15% of the screen height are ignored.
            if(Input.mousePosition.y > Screen.height * 0.15f)
            {
              if (castHitName() == "Voxel" || castHitName() == "Tree"  || castHitName() == "Voxel2" || castHitName() == "Water")
              {
                  tempVec = castHit(false);
                  mouseDown = true;
              }else if (castHitName() == "Pet" && PlayerPrefs.GetInt("Dog") != 1)
              {
                  // Tapping the pet opens the purchase panel only while no dog is owned.
                  GameObject.FindGameObjectWithTag("Pet").GetComponent<Pet>().OpenClose(1);
              }
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            GameObject.Find("FPTouchController").GetComponent<FPTouchController>().Sensitivity = new Vector2(7.0f, 7.0f);
            breaking = false;
            arm.enabled = false;
            // Puts the arm back to a fixed rest rotation.
            GameObject.Find("ARM").transform.localRotation = Quaternion.Euler(0, 170, 0);
            setLoadingBar(0);

            //Building code

            if (mouseDownFloat <= 0.5f && Vector3.Distance(castHit(false), tempVec) <= 0.2F && secondRun == false && castHitName() == "Voxel" && skillbar.CheckSkillSlot(PlayerPrefs.GetString("ItemSelected")) && equipt.Block)
            {
                //Checks the skillslot item, if it is the same one equipt then build with the blockindex attached to equipt...

                StartCoroutine(World.SetBlockWithNewChunk(castHit(true), Block.GetBlock(System.Convert.ToByte(equipt.blockIndex))));
                // Placing needs all of these: a press of at most 0.5 s, no aim movement, no
                // finished break, a Voxel target, a selected item found in the skill bar, and a
                // block equipped. One of that block is then taken from the slot.
                skillbar.RemoveFromSkillSlot(equipt.selectedBlock, 1);
            }
            // Every release ends the hold and clears the timers.
            mouseDown = false;
            mouseDownFloat = 0;
            secondRun = false;
        }
    }

}
