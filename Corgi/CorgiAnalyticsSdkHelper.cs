/*
 * Logs game progress milestones and purchases to the Unity console. CheckGameAchievementCompleted
 * turns accomplished achievement step codes into the tutorial and level-10 events.
 * SetEventPurchased logs only in release builds. Init fills a static list of country codes.
 */
using Corgi.GameLogic;
using System.Collections.Generic;
using Corgi;

namespace Corgi
{
    public static class CorgiAnalyticsSdkHelper
    {
        /// <summary>
        /// Filled only by Init; the list is never cleared, so each extra Init call appends the same
        /// four codes again.
        /// </summary>
        static List<string> _purchaseExcludeList = new List<string>();
        #region 게임 내 데이터 트래킹 대상
        public static void SetEventOpen()
        {
        }

        public static void SetEventUserRegister()
        {
            UnityEngine.Debug.Log("SetEventUserRegister");
        }

        public static void SetEventTutorialCompleted()
        {
            UnityEngine.Debug.Log("SetEventTutorialCompleted");
        }

        public static void SetEventReachLevel10()
        {
            UnityEngine.Debug.Log("SetEventReachLevel 10");
        }       

        public static void Init()
        {
            _purchaseExcludeList.Add("JP");
            _purchaseExcludeList.Add("CN");
            _purchaseExcludeList.Add("HK");
            _purchaseExcludeList.Add("KO");
        }

        public static void SetEventPurchased(string productName, double price, string currency)
        {
            // Any build type other than release returns here, so purchases in those builds are not
            // logged.
            if (CorgiVersion.GetVersionType() != CorgiVersion.eVersionType.E_RELEASE) return;

            UnityEngine.Debug.Log(string.Format("SetEventPurchased: [{0} {1} {2}]", productName, price, currency));
        }

        public static void CheckGameAchievementCompleted(AchievementState achivementState)
        {
            // States that are not accomplished are ignored. Step code 721 leads to the tutorial
            // event and 502 to the level-10 event; any other code does nothing.
            if (achivementState.Accomplished == false)  return;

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
