/*
 * Cycles the Renderer through the material array, starting on the first; each button click moves
 * to the next, wrapping after the last.
 */
using UnityEngine;

public class ChangeShader : MonoBehaviour {
	public Material[] material;
	Renderer rend;
	int MatValue;
	// Use this for initialization
	void Start () {
		 rend = GetComponent<Renderer>();
		rend.enabled = true;
		rend.sharedMaterial = material[0];
	}
	
	public void ChangeShaderButtonClicked(){
		print ("Change mat");
		if (MatValue < material.Length -1) {
			MatValue ++;
		}else{
			MatValue = 0;
		}
		rend.sharedMaterial= material[MatValue];
	}
	
}
