/*
 * Fills the timetable dialog from two subject lists held by TimeTableManager, one per tab, and
 * keeps a label showing server and local clocks updated every second. Show first starts the clock,
 * then lays out both sub panels, then reopens the tab that was last chosen, which is tracked in
 * _tempIndex. Each subject is placed by its day relative to today's server day and by its position
 * in its list. OK saves the schedule and then closes the dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Corgi.GameLogic;
namespace Corgi.UI
{
	public class TimeTableDialog : DialogBase 
	{
		public UILabel KSTPST;
		public UILabel ExplainLabel;
		public TimeTableSubPanel guerillaPanel;
		public TimeTableSubPanel materialPanel;


		/// <summary>
		/// Last chosen tab: 0 for guerilla, 1 for material. Show reads it to reopen that tab.
		/// </summary>
		private int _tempIndex;

		override protected void Awake()
		{
			CorgiWidgetType = UIWidgetType.GuerillaTimeTable;
			
			base.Awake();

			_tempIndex = 0;
		}

		public  void Show()
		{
			SetTimeType();
			SetSubPanel();

		
			if(_tempIndex == 0)
			{
				OnClickGuerilla();
			}
			else if(_tempIndex == 1)
			{
				OnClickMaterial();
			}
		}


		void SetSubPanel()
		{	
			SetDungeonTime (TimeTableManager.Instance.GuerillaSubjectList, 6, guerillaPanel);
			SetDungeonTime (TimeTableManager.Instance.MaterialSubjectList, 6, materialPanel);
		}

		void SetTimeType()
		{
			if( KSTPST == null )
				return;

			// Cancelling first keeps repeated Show calls from stacking several one-second repeats.
			CancelInvoke("SetCurrentTime");
			InvokeRepeating("SetCurrentTime", 0.0f, 1.0f);
		}
		
		void SetCurrentTime()
		{
			var localTime = CorgiTime.ConvertToDatetime(CorgiTime.GetUtcNowMillisOffset());
			var serverTime = CorgiTime.ConvertToServerTime(CorgiTime.GetUtcNowMillisOffset());

			var timeLabel = GameDataString.GetLabelString ("labelString_dungeonSchedule");

			// Format arguments are server hour, minute and second, then local hour, minute and
			// second.
			KSTPST.text = CorgiString.Format(timeLabel, serverTime.Hour, serverTime.Minute, serverTime.Second, localTime.Hour , localTime.Minute, localTime.Second);
		}


		/// <summary>
		/// Returns the day value of the first subject that starts on the current server date, or
		/// else the first subject's day. That day becomes column zero.
		/// </summary>
		int GetDayOffset(List<TimeTableSubject> subjectList)
		{
			if(subjectList == null || subjectList.Count <= 0)
				return 0;

			for (int i = 0; i < subjectList.Count; ++i) {
				TimeTableSubject subject = subjectList[i];
				
				if( subject != null )
				{
					DateTime subjectTime = CorgiTime.ConvertToServerTime(subject.startTimeStamp);
					DateTime serverTime = CorgiTime.ConvertToServerTime(CorgiTime.GetUtcNowMillisOffset());
					
					if( subjectTime.Year == serverTime.Year && subjectTime.Month == serverTime.Month && subjectTime.Day == serverTime.Day )
					{
						return subject.day;
					}
				}
			}
			
		
			return subjectList[0].day;
		}
		
		public void SetDungeonTime(List<TimeTableSubject> subjectList, int timeNum, TimeTableSubPanel subPanel)
		{
			if(subjectList == null || subPanel == null)
				return;
			
			if(subjectList.Count <= 0)
				return;

			
			subPanel.Reset();
			int curentDayOffset = GetDayOffset(subjectList);
		
			for (int i = 0; i < subjectList.Count; ++i) {
				TimeTableSubject subject = subjectList[i];
				
				if( subject == null )
					continue;
				
				// Days wrap over four columns. With today's day 3, day 3 maps to 0, day 4 to 1,
				// day 1 to 2 (-2 + 4) and day 2 to 3.
				int dayOffset = subject.day - curentDayOffset;
				
				if( dayOffset < 0 )
					dayOffset += 4;
					
					// The row is the list position modulo timeNum, so entries 0-5 fill rows 0-5
					// and entry 6 starts again at row 0.
					int timeOffset = i % (timeNum);
				
				subPanel.SetTimeTable(dayOffset, timeOffset, subject);

				// Time labels are written only from the subjects in today's column.
				if(dayOffset == 0)
				{
					subPanel.TableTimeLabel[i % 6].text = "   " + subject.startTime + "\n~" + subject.endTime;
				}

			}
		}

		void SetGuerillaExplainLabel()
		{
			if(ExplainLabel == null)
				return;
			
			ExplainLabel.text = GameDataString.GetString ("TimeTableExplain1");
		}

		void SetMaterialExplainLabel()
		{
			if(ExplainLabel == null)
				return;
			
			ExplainLabel.text = GameDataString.GetString ("TimeTableExplain2");
		}

		public void OnClickGuerilla()
		{
			this.guerillaPanel.gameObject.SetActive (true);
			this.materialPanel.gameObject.SetActive (false);

			this.SetGuerillaExplainLabel ();
			_tempIndex = 0;
		}

		public void OnClickMaterial()
		{

			this.guerillaPanel.gameObject.SetActive (false);
			this.materialPanel.gameObject.SetActive (true);

			this.SetMaterialExplainLabel ();
			_tempIndex = 1;
		}

		public void OnClickOKButton()
		{
			TimeTableManager.Instance.SaveScheduleFile();

			Close ();
		}


	}


}
