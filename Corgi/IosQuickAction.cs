using Corgi;
using Corgi.GameLogic;
using UnityEngine;

#if UNITY_IPHONE && !UNITY_EDITOR

using Prime31;

#endif

/// <summary>
/// Ios quick action manager for 3D touch.
/// </summary>
public class IosQuickAction : MonoSingleton<IosQuickAction>
{
	public static string IOS_QUICK_ACTION_WORLDMAP = ".Worldmap";
	public static string IOS_QUICK_ACTION_CHARACTER = ".Character";
	public static string IOS_QUICK_ACTION_GUILDHOME = ".Guild";

	private string _callQuickActionType = string.Empty;
	public string QuickActionType { get { return _callQuickActionType; } }

	public Corgi.UI.GlobalNavigationManager GetGNB()
	{
		return Corgi.UI.GamePhaseManager.Instance.GetGNB();
	}

	public void Reset()
	{
		_callQuickActionType = string.Empty;
	}

	public override void Init()
	{
		base.Init();
		Reset();
	}

	private void OnIosQuickAction(string quickActionType)
	{
		Debug.Log("OnIosQuickAction : " + quickActionType);
		_callQuickActionType = quickActionType;
	}

	// call in phase State of InGame
	private void OnIosQuickActionPlaying(string quickActionType)
	{
		Debug.Log("OnIosQuickAction : " + quickActionType);
		_callQuickActionType = quickActionType;

		if(IsAvailableIosQuickAction())
		{
			if(Corgi.UI.GamePhaseManager.Instance.GamePhase == EGamePhase.GLOBAL_NAVIGATION)
				return;

			if (Corgi.UI.GamePhaseManager.Instance.GamePhase == EGamePhase.GAME_LOAD_SCENE)
				return;

			if (Corgi.UI.GamePhaseManager.Instance.GamePhase == EGamePhase.GAME_BACK_LOAD_SCENE)
				return;

			if (Corgi.UI.GamePhaseManager.Instance.GamePhase == EGamePhase.Login)
				return;

			if (Corgi.UI.GamePhaseManager.Instance.GamePhase == EGamePhase.DIGIMON_MERGE_SCENE)
				return;

			ProcessIosQuickAction();
		}
	}

	public bool IsAvailableIosQuickAction()
	{
		if(string.IsNullOrEmpty(_callQuickActionType))
			return false;

		return true;
	}

	public bool ProcessIosQuickAction()
	{
		if(QuickActionType == IOS_QUICK_ACTION_WORLDMAP)
		{
			Reset();
			GetGNB().OnClickWorldmapButton();
			return true;
		}
		else if(QuickActionType == IOS_QUICK_ACTION_GUILDHOME)
		{
			Reset();
			GetGNB().GoToGuildHome(GuildManager.Instance.MyGuildInfo
				, GuildManager.Instance.MyGuildMemberInfo
				, GuildManager.Instance.GuildAchievement);
			return true;
		}
		else if(QuickActionType == IOS_QUICK_ACTION_CHARACTER)
		{
			StartCoroutine(CrtProcessGoToCharacter());
			return true;
		}

		return false;
	}

	System.Collections.IEnumerator CrtProcessGoToCharacter()
	{
		if(Corgi.UI.GamePhaseManager.Instance.GamePhase == EGamePhase.GLOBAL_NAVIGATION)
		{
			// when global navi
			GetGNB().StartCoroutine("CharacterOpen");
		}
		else
		{
			GetGNB().OnClickCharacterButton();
		}

		Reset();
		yield break;
	}
}
