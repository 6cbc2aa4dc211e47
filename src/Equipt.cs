/*
 * Shows the held item for a name picked elsewhere. EquiptNow hides the block, pickaxe and axe
 * models, then shows the one the name matches, gives it a texture chosen by substrings in the name
 * and sets breaktime. The Pickaxe, Axe and Block flags and blockIndex record what is held, and the
 * name is also saved under "Equipted". In each lookup the first matching Contains check wins, so
 * their order decides the result.
 */
using UnityEngine;
using UnityEngine.Analytics;
using S_Inventory;

public class Equipt : MonoBehaviour {

	public GameObject block;
	public GameObject pickaxe;
	public GameObject axe;
    public int selectedBlock;

    public Texture[] blocks; // grass is default
    public Texture[] materials;

    public bool Pickaxe;
    public bool Axe;
    public bool Block;
    public int blockIndex;

    public float breaktime = 4;

    void start()
    {
        PlayerPrefs.SetString("Equipted", "none");
    }

  /// <summary>
  /// Tiers run from Bronze at index 0 to Rainbow at 6, and a name with no tier word also gets 6, so
  /// materials needs at least seven entries.
  /// </summary>
  private Texture GetToolTexture(string Name)
  {
    if(Name.Contains("Bronze"))
    {
      return materials[0];
    }else if(Name.Contains("Stone"))
    {
      return materials[1];
    }else if(Name.Contains("Iron"))
    {
      return materials[2];
    }else if(Name.Contains("Emerald"))
    {
      return materials[3];
    }else if(Name.Contains("Diamond"))
    {
      return materials[4];
    }else if(Name.Contains("Sapphire"))
    {
      return materials[5];
    }else if(Name.Contains("Rainbow"))
    {
      return materials[6];
    }
    return materials[6];
  }

  /// <summary>
  /// A name matching no word falls back to blocks[1], the same as Grass, and indexes up to 20 are
  /// read. Stone excludes Stonebrick so that those names reach their own branch further down.
  /// </summary>
  private Texture GetBlockTexture(string Name)
  {
    if(Name.Contains("Grass"))
    {
      return blocks[1];
    }else if(Name.Contains("Dirt"))
    {
      return blocks[2];
    }else if(Name.Contains("Stone") && !Name.Contains("Stonebrick"))
    {
      return blocks[3];
    }else if(Name.Contains("Iron"))
    {
      return blocks[4];
    }else if(Name.Contains("Emerald"))
    {
      return blocks[5];
    }else if(Name.Contains("Diamond"))
    {
      return blocks[6];
    }else if(Name.Contains("Sapphire"))
    {
      return blocks[7];
    }else if(Name.Contains("Rainbow"))
    {
      return blocks[8];
    }else if(Name.Contains("Sandbrick"))
    {
      return blocks[9];
    }else if(Name.Contains("Glass"))
    {
      return blocks[10];
    }else if(Name.Contains("Stonebrick"))
    {
      return blocks[11];
    }else if(Name.Contains("Brick"))
    {
      return blocks[12];
    }
    else if(Name.Contains("Wood"))
    {
      return blocks[13];
    }
    else if(Name.Contains("Dec 1"))
    {
      return blocks[14];
    }
    else if(Name.Contains("Dec 2"))
    {
      return blocks[15];
    }
    else if(Name.Contains("Dec 3"))
    {
      return blocks[16];
    }
    else if(Name.Contains("Dec 4"))
    {
      return blocks[17];
    }
    else if(Name.Contains("Dec 5"))
    {
      return blocks[18];
    }
    else if(Name.Contains("Dec 6"))
    {
      return blocks[19];
    }
    else if(Name.Contains("Dec 7"))
    {
      return blocks[20];
    }
    return blocks[1];
  }

  /// <summary>
  /// Better tiers break faster, e.g. "Iron Pickaxe" gives 3; a name with no tier word keeps the
  /// previous value.
  /// </summary>
  private void setBreakTime(string Name)
  {
    if(Name.Contains("Bronze"))
    {
      breaktime = 4f;
    }else if(Name.Contains("Stone"))
    {
      breaktime = 3.5f;
    }else if(Name.Contains("Iron"))
    {
      breaktime = 3f;
    }else if(Name.Contains("Emerald"))
    {
      breaktime = 2.5f;
    }else if(Name.Contains("Diamond"))
    {
      breaktime = 2f;
    }else if(Name.Contains("Sapphire"))
    {
      breaktime = 1.5f;
    }else if(Name.Contains("Rainbow"))
    {
      breaktime = 1f;
    }
    // Applied after the tiers, so "Emerald Ore" is first set to 2.5 and then to 4.
    if(Name.Contains("Ore"))
    {
      breaktime = 4f;
    }
  }

	// Use this for initialization
	void Start () {
		start();
	}

    public void EquiptNow(string Name,int x)
  {
    Analytics.CustomEvent("equipted");
    PlayerPrefs.SetString("Equipted",Name);
    // Everything is cleared first, so afterwards exactly one model is shown and one flag is true.
    block.SetActive(false);
    pickaxe.SetActive(false);
    axe.SetActive(false);
    Pickaxe = false;
    Axe = false;
    Block = false;
    if(Name.Contains("Pickaxe"))
    {
      pickaxe.SetActive(true);
      pickaxe.GetComponent<Renderer>().material.mainTexture = GetToolTexture(Name);
      setBreakTime(Name);
      Pickaxe = true;
    }else if(Name.Contains("Axe"))
    {
      axe.SetActive(true);
      axe.GetComponent<Renderer>().material.mainTexture = GetToolTexture(Name);
      setBreakTime(Name);
      Axe = true;
    }else{
      // Any name without "Pickaxe" or "Axe" is shown as a block, and only this branch stores x in
      // blockIndex.
      block.SetActive(true);
      block.GetComponent<Renderer>().material.mainTexture = GetBlockTexture(Name);
      setBreakTime(Name);
      Block = true;
      blockIndex = x;
    }
  }
}
