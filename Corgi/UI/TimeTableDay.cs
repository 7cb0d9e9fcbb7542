/*
 * Holds one day column of timetable cells. Awake clears every cell, and SetSubject fills one cell
 * by row index.
 */
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class TimeTableDay : MonoBehaviour
	{

		public TimeTableContents [] SubjectList = new TimeTableContents[6];

		private void Awake()
		{
			this.Reset ();
		}
		public void Reset()
		{
			for(var i= 0 ; i <SubjectList.Length;++i)
			{
				SubjectList[i].Reset();
			}
		}

		public void SetSubject(int index, TimeTableSubject subject)
		{
			// Indexes at or past the cell count are ignored.
			if(index >= SubjectList.Length)
				return;
			SubjectList[index].Set(subject);
		}
	}
}
