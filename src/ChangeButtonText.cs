/*
 * Cycles the child text label through AnimationNames: each ChangeText call shows the name at
 * ValuetoGet, then advances the index, wrapping to 0 after the last.
 */
using UnityEngine;

public class ChangeButtonText : MonoBehaviour {
	public int ValuetoGet;
	public string[] AnimationNames; 
	public string AnimationSelected;

	// Use this for initialization
	void Start () {
		AnimationSelected = AnimationNames [0];
	}
	
	public void ChangeText(){
		GetComponentInChildren<UnityEngine.UI.Text>().text = AnimationNames [ValuetoGet];
		if (ValuetoGet < AnimationNames.Length -1) {
			ValuetoGet ++;
		}else{
			ValuetoGet = 0;
		}
	}
	
}
