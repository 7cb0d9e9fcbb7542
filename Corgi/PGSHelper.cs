/*
 * Reports achievement events to Google Play game services through GooglePlayManager. Init must run
 * first: it rebuilds a static list from the achievementStepInfo spec data, keeping only entries
 * that have a PGS achievement ID. Each CheckPGS method returns early unless the user info says PGS
 * is logged in. It then submits the first entry in the list whose achievementType matches its
 * event, passing -1 as the value. For dungeon clears, the entry's conditionValue must also equal
 * the dungeon code.
 */
using Corgi.Spec;
using System.Collections.Generic;

public class PGSHelper
{
    static List<SpecAchievementStepInfo> _pgsAchievementList = new List<SpecAchievementStepInfo>();

    public static void Init()
    {
        // Clearing first lets Init run again without adding duplicate entries.
        _pgsAchievementList.Clear();
        List<StaticSpecData> dataList = Singleton<CorgiStaticData>.Instance.GetData("achievementStepInfo");
        if (dataList != null)
        {
            foreach(StaticSpecData data in dataList)
            {
                SpecAchievementStepInfo info = data as SpecAchievementStepInfo;
                if (string.IsNullOrEmpty(info.PGS_achievementID))
                {
                    continue;
                }
                else
                {
                    _pgsAchievementList.Add(info);
                    UnityEngine.Debug.Log(string.Format("[PGS] Added Achivement : {0} {1} {2}", info.Code, info.achievementType, info.PGS_achievementID));
                }
            }
        }
    }

    public static void CheckPGS_DungeonClear(long dungeonCode)
    {
        if (!Singleton<CorgiUserInfo>.Instance.isPgsLogined) { UnityEngine.Debug.Log("not signed(PGS)"); return; }

        // If Init has not run, the list is empty and nothing is submitted.
        foreach (var item in _pgsAchievementList)
        {
            if (item.achievementType == "dungeonClear" && item.conditionValue == dungeonCode)
            {
                GooglePlayManager.Instance.setGooglePlayServiceSubmit(GooglePlayManager.BOARD_TYPE_ACHIEVEMENT, item.PGS_achievementID, -1);
                UnityEngine.Debug.Log("[PGS] DungeonClear : " + dungeonCode.ToString());
                // Only the first matching entry is submitted; later entries with the same type and
                // code are skipped.
                break;
            }
        }       
    }
    
    public static void CheckPGS_ExploreDone()
    {
        if (!Singleton<CorgiUserInfo>.Instance.isPgsLogined) { UnityEngine.Debug.Log("not signed(PGS)"); return; }

        foreach (var item in _pgsAchievementList)
        {
            if (item.achievementType == "exploreFinish")
            {
                GooglePlayManager.Instance.setGooglePlayServiceSubmit(GooglePlayManager.BOARD_TYPE_ACHIEVEMENT, item.PGS_achievementID, -1);
                UnityEngine.Debug.Log("[PGS] ExploreDone");
                break;
            }
        }
    }
    
    public static void CheckPGS_JoinRaid()
    {
        if (!Singleton<CorgiUserInfo>.Instance.isPgsLogined) { UnityEngine.Debug.Log("not signed(PGS)"); return; }

        foreach (var item in _pgsAchievementList)
        {
            if (item.achievementType == "joinRaid")
            {
                GooglePlayManager.Instance.setGooglePlayServiceSubmit(GooglePlayManager.BOARD_TYPE_ACHIEVEMENT, item.PGS_achievementID, -1);
                UnityEngine.Debug.Log("[PGS] JoinRaid");
                break;
            }
        }      
    }

    public static void CheckPGS_DungeonContinue()
    {
        if (!Singleton<CorgiUserInfo>.Instance.isPgsLogined) { UnityEngine.Debug.Log("not signed(PGS)"); return; }

        foreach (var item in _pgsAchievementList)
        {
            if (item.achievementType == "continueCount")
            {
                GooglePlayManager.Instance.setGooglePlayServiceSubmit(GooglePlayManager.BOARD_TYPE_ACHIEVEMENT, item.PGS_achievementID, -1);
                UnityEngine.Debug.Log("[PGS] DungeonContinue");
                break;
            }
        }        
    }

    public static void CheckPGS_TutorialComplete()
    {
        if (!Singleton<CorgiUserInfo>.Instance.isPgsLogined) { UnityEngine.Debug.Log("not signed(PGS)"); return; }

        foreach (var item in _pgsAchievementList)
        {
            // This event matches entries of type scrollMastery.
            if (item.achievementType == "scrollMastery")
            {
                GooglePlayManager.Instance.setGooglePlayServiceSubmit(GooglePlayManager.BOARD_TYPE_ACHIEVEMENT, item.PGS_achievementID, -1);
                UnityEngine.Debug.Log("[PGS] TutorialComplete");
                break;
            }
        }
    }
}
