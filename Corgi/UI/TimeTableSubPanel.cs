/*
 * Represents one tab of the timetable: six time labels shared by all rows, and four day columns of
 * cells.
 */
using UnityEngine;

namespace Corgi.UI
{
	public class TimeTableSubPanel : MonoBehaviour
	{

		public UILabel [] TableTimeLabel = new UILabel[6];
		public TimeTableDay [] TimeTableDayList = new TimeTableDay[4];

		public void ResetTime()
		{
			for(var index = 0 ; index < TableTimeLabel.Length ; ++index)
			{
				TableTimeLabel[index].text = string.Empty;
			}
		}

		/// <summary>
		/// The first argument picks the day column (0-3) and the second picks the row inside it
		/// (0-5). Anything out of range is dropped.
		/// </summary>
		public void SetTimeTable(int slotIndex, int dayIndex , TimeTableSubject subject) //day 0, 5
		{
			if(slotIndex < 0 || slotIndex > 3)
				return;

			if(dayIndex < 0 || dayIndex > 5)
				return;

			if (slotIndex >= this.TimeTableDayList.Length) 
				return;
			
			var TimeTableDay = this.TimeTableDayList [slotIndex];
			if (TimeTableDay != null) {
				TimeTableDay.SetSubject (dayIndex, subject);
			}
		}

		public void Reset()
		{
			for(var index = 0 ; index < TableTimeLabel.Length ; ++index)
			{
				TableTimeLabel[index].text = string.Empty;
			}

			// Null columns are skipped, but the loop expects the array to hold at least four
			// entries.
			for (var i = 0; i < 4; ++i) {
				var compo = this.TimeTableDayList[i];
				if (compo != null) {
					compo.Reset();
				}
			}
		}

	}
}
