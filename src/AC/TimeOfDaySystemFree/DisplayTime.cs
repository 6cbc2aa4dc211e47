using UnityEngine;
using UnityEngine.UI;

namespace AC.TimeOfDaySystemFree{
public class DisplayTime : MonoBehaviour {

	public UnityEngine.UI.Text timeText;

	TimeOfDayManager m_TODManager;

	// Use this for initialization
	void Start () {
		m_TODManager = GetComponent<TimeOfDayManager>();
	}
	
	// Update is called once per frame
	void Update () {
	
		// Leaves the text unchanged when either reference is missing.
		if (timeText != null && m_TODManager != null)
		{
			  timeText.text = GetTimeString();
		}

	}

	// The function returns an easy to read string to say what time it is.
    public string GetTimeString(){
		// Pads hours and minutes below 10 with a leading zero, so 7 and 5 become "07:05".
		string hourStr = (m_TODManager.Hour < 10 ? "0" + m_TODManager.Hour.ToString() : m_TODManager.Hour.ToString());
		string minuteStr = (m_TODManager.Minute < 10 ? "0" + m_TODManager.Minute.ToString() : m_TODManager.Minute.ToString());

return hourStr + ":" +  minuteStr;
    }
   }
}
