// Replacement for the AC Time Of Day package: a clock run by Time.deltaTime.
using UnityEngine;

namespace AC.TimeOfDaySystemFree
{
	public class TimeOfDayManager : MonoBehaviour
	{
		/// <summary>Real seconds a whole day lasts.</summary>
		public float dayInSeconds = 120;
		/// <summary>The hour of the day, 0 up to 24.</summary>
		public float timeline = 7;

		public int Hour { get { return (int)timeline; } }
		public int Minute { get { return (int)((timeline - Hour) * 60); } }
		/// <summary>Night is from 18:00 until 6:00.</summary>
		public bool IsNight { get { return timeline < 6 || timeline >= 18; } }

		void Update() { timeline = (timeline + Time.deltaTime / dayInSeconds * 24) % 24; }
	}
}
