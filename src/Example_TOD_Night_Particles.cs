/*
 * Turns particle emission on only while the TimeOfDayManager on this object reports night, in Play
 * mode and in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Example_TOD_Night_Particles : MonoBehaviour {
	public ParticleSystem _particleSystem;

	AC.TimeOfDaySystemFree.TimeOfDayManager TOD{
		get{return GetComponent<AC.TimeOfDaySystemFree.TimeOfDayManager>();}
	}

	void Update(){
        

        if (TOD != null && _particleSystem != null){

            var em = _particleSystem.emission;
            em.enabled = TOD.IsNight;
        }
	}
}
