using UnityEngine;

public class DebugCommands : MonoBehaviour {

    void Update()
    {
        // GetKey is true on every frame the key is held, so each of these actions repeats for as
        // long as it stays down.
        if (Input.GetKey(KeyCode.RightShift))
        {
            PlayerPrefs.DeleteAll();
        }

        if (Input.GetKey(KeyCode.CapsLock))
        {
            PlayerPrefs.SetInt("Coins", 10000);
        }

        if (Input.GetKey(KeyCode.LeftShift))
        {
          // The ore can be in either the inventory or the skill bar, so both are checked and the
          // three are taken from the one that holds them, the inventory first.
          bool inInventory = GameObject.Find("InventoryManagerC#").GetComponent<S_Inventory.InventoryManager>().CheckItem("Emerald Ore", 3);
          if (inInventory || GameObject.Find("SkillBarC#").GetComponent<S_Inventory.SkillBar>().CheckItem("Emerald Ore", 3))
          {
            Debug.Log("Found 3 Emerald Ore!");
            if (inInventory)
              GameObject.Find("InventoryManagerC#").GetComponent<S_Inventory.InventoryManager>().removeItem("Emerald Ore", 3);
            else
              GameObject.Find("SkillBarC#").GetComponent<S_Inventory.SkillBar>().removeItem("Emerald Ore", 3);
          }
        }
    }
}
