/*
 * Holds up to six subject labels for one timetable day and fills them by slot index.
 */
using UnityEngine;
using Corgi;

public class TimeTableDay : MonoBehaviour {
    public UILabel[] SubjectList = new UILabel[6];

	/// <summary>
	/// Blanks every assigned label so slots that never get a SetSubject call show nothing.
	/// </summary>
	private void Awake () {
		foreach (var subject in SubjectList)
		{
			if (subject != null)
				subject.text = string.Empty;
		}
	}

	public void SetSubject (int index, string title)
	{
		// An index past the end of the array is silently ignored.
		if (index >= SubjectList.Length)
			return;

		var subject = SubjectList[index];
		if (subject != null)
		{
			subject.text = title;
		}
	}
}
