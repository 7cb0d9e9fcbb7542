/*
 * Sends game milestone events to the VelraRia tracker. Init enables three tracker backends through
 * one Parameter. Each SetEvent method builds a Parameter whose only key is "event" and sends it.
 * Failures are logged through OnLog and then OnError, and successes through OnLog. The event
 * methods send without checking whether Init succeeded.
 */
using Corgi;
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi
{
    public static class CorgiTrackingHelper
    {
        #region Public methods
        /// <summary>
        /// Initializes the trackers.
        /// </summary>
        public static void Init()
        {
			VelraRia.Error error;
            VelraRia.Parameter parameter = new VelraRia.Parameter();
            // Each key names a backend to switch on, and all three are enabled by the single
            // SetEnable call below.
            parameter["MAT"] = true;
            parameter["Adjust"] = true;
            parameter["Partytrack"] = true;

			// On failure, the out error goes to OnError, which logs nothing if the error is null.
			if (VelraRia.Tracker.SetEnable(parameter, out error) == false) {
				OnLog ("Init Failed");
				OnError(error);
			}
			else{
				OnLog("Init Succeed");
			}

        }

		public static void Test()
		{
			// Sends all four events in turn. A failure in one does not stop the others, since each
			// method only logs its own result.
			SetEventTutorialCompleted ();
			SetEventReachLevel10 ();
			SetEventUserRegister ();
			SetEventOpen ();
		}

		static void OnLog(string msg)
		{
			Debug.Log ("[CorgiTrackingHelper]" + msg);
		}


		static void OnError(VelraRia.Error error, string msg = "")
		{
			// The msg parameter is never used; only the error's message and code are logged.
			if (error == null)
				return;
			Debug.LogError(CorgiString.Format("[CorgiTrackingHelper] {0} : {1}", error.message, error.code));
		}

        public static void SetEventTutorialCompleted()
        {
			VelraRia.Error error;
			VelraRia.Parameter parameter = new VelraRia.Parameter();
			// The event name is the only value sent with the event.
			parameter["event"] = "TutorialComplete";
			if (VelraRia.Tracker.SendEvent(parameter,out error) == false)
			{
				OnLog ("SetEventTutorialCompleted Failed");
				OnError (error);
			}
			else{
				OnLog ("SetEventTutorialCompleted Completed");
			}
        }

        public static void SetEventReachLevel10()
        {
			VelraRia.Error error;
			VelraRia.Parameter parameter = new VelraRia.Parameter();
			parameter["event"] = "ReachLevel10";
			if (VelraRia.Tracker.SendEvent(parameter,out error) == false)
			{
				OnLog ("SetEventReachLevel10 Failed");
				OnError (error);
			}
			else{
				OnLog ("SetEventReachLevel10 Completed");
			}
        }


        public static void SetEventUserRegister()
        {
			VelraRia.Error error;
			VelraRia.Parameter parameter = new VelraRia.Parameter ();
			parameter ["event"] = "UserRegister";
			if (VelraRia.Tracker.SendEvent (parameter, out error) == false) {
				OnLog ("SetEventUserRegister Failed");
				OnError (error);
			}
			else{
				OnLog ("SetEventUserRegister Completed");
			}
        }

        public static void SetEventOpen()
        {
			VelraRia.Error error;
			VelraRia.Parameter parameter = new VelraRia.Parameter();
			parameter["event"] = "Open";
			if (VelraRia.Tracker.SendEvent(parameter,out error) == false)
			{
				OnLog ("SetEventOpen Failed");
				OnError (error);
			}
			else{
				OnLog ("SetEventOpen Completed");
			}
        }

        public static void CheckGameAchievementCompleted(AchievementState achivementState)
        {
            if (achivementState.Accomplished == false)
                return;

            // Uses the same mapping as CorgiAnalyticsSdkHelper: 721 sends the tutorial event and
            // 502 sends the level-10 event. A single code can match at most one of the two.
            if (achivementState.AchievementStepCode == 721)
            {
                SetEventTutorialCompleted();
            }

            if (achivementState.AchievementStepCode == 502)
            {
                SetEventReachLevel10();
            }       
        }

        #endregion
    }
}
