using UnityEngine;
using UnityEngine.SceneManagement;

public class KeepWorld : MonoBehaviour {

    public GameObject p2;
	// Update is called once per frame
	void Update () {
      // p2 is active only while the Main scene is active, checked every frame.
      if(SceneManager.GetActiveScene().name == "Main")
	{
          p2.SetActive(true);
      }else
	{
          p2.SetActive(false);
      }
	}
}
