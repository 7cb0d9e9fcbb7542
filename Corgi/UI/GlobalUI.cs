/*
 * Holds the scene-wide UI pieces (loading door, covers and epilogue popups) as inspector-assigned
 * references behind read-only properties. Init reports each missing reference and starts a
 * repeating poll that drains queued guild contribution events into the registered system message
 * widget.
 */
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
    public class GlobalUI : MonoSingleton<GlobalUI>
    {
	    [SerializeField] private LoadingDoor m_uiLoadingDoor;
	    public LoadingDoor uiLoadingDoor { get { return m_uiLoadingDoor; } }
	
	    [SerializeField] private GlobalCover m_uiGlobalCover;
	    public GlobalCover uiGlobalCover { get { return m_uiGlobalCover; } }

	    [SerializeField] private EpiloguePopup	m_uiEpiloguePopup;
	    public EpiloguePopup uiEpiloguePopup{get { return m_uiEpiloguePopup; }}

	    [SerializeField] private NetworkGlobalCover m_uiNetworkGlobalCover;
	    public NetworkGlobalCover uiNetworkGlobalCover{get { return m_uiNetworkGlobalCover; }}

	    [SerializeField] private EpiloguePopupS2 m_uiEpiloguePopupS2;
	    public EpiloguePopupS2 uiEpiloguePopupS2{get { return m_uiEpiloguePopupS2; }}

	    /// <summary>
	    /// A missing reference is only logged, so Init continues and the matching property returns
	    /// null. CancelInvoke runs before InvokeRepeating so a second Init replaces the timer
	    /// instead of adding one; the poll first runs immediately and then every 4 seconds.
	    /// </summary>
	    public override void Init()
	    {
		    UnityEngine.Debug.Log("GlobalUI Awake");

		    if( null == m_uiLoadingDoor )
		    {
			    UnityEngine.Debug.LogError( "[GlobalUI] null==m_uiLoadingDoor" );
		    }
			
		    if( null == m_uiGlobalCover )
		    {
			    UnityEngine.Debug.LogError( "[GlobalUI] null==m_uiGlobalCover" );
		    }		

		    if( null == m_uiEpiloguePopup )
		    {
			    UnityEngine.Debug.LogError( "[GlobalUI] null==m_uiEpiloguePopup" );
		    }
		    if( null == m_uiEpiloguePopupS2 )
		    {
			    UnityEngine.Debug.LogError( "[GlobalUI] null==m_uiEpiloguePopupS2" );
		    }
		    if( null == m_uiNetworkGlobalCover )
		    {
			    UnityEngine.Debug.LogError( "[GlobalUI] null==m_uiNetworkGlobalCover" );
		    }
		    CancelInvoke("GuildContributeMissionsBroadcast");
		    InvokeRepeating("GuildContributeMissionsBroadcast", 0, 4f);
	    }

	/// <summary>
	/// Opens the cover when visible is true and closes it otherwise; with no cover assigned the
	/// call does nothing.
	/// </summary>
	public void ShowHiveNetworkCover( bool visible )
	{
		if( uiNetworkGlobalCover != null )
		{
			if( visible )
			{
				uiNetworkGlobalCover.Open();
			}
			else
			{
				uiNetworkGlobalCover.Close();
			}
		}
	}
	/// <summary>
	/// If no SystemMessage widget is registered, the queue is left untouched and is retried on the
	/// next 4-second tick.
	/// </summary>
	public void GuildContributeMissionsBroadcast()
	{
		SystemMessage widgetSystemMessage = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.SystemMessage) as SystemMessage;
		if( widgetSystemMessage != null)
		{
			// Empties the whole queue in one tick, showing one message per entry.
			while(GuildManager.Instance.guildContributeMissions.m_queueContributeMissions.Count > 0)
			{
				GuildContributeMission guildContributeMission = GuildManager.Instance.guildContributeMissions.m_queueContributeMissions.Dequeue();
				guildContributeMission.Print();
				SpecGuildMissionStepInfo specGuildMissionStepInfo = GuildManager.Instance.GetSpecGuildMissionStep(guildContributeMission.missionStepCode);
				string strMissionMessage = Singleton<CorgiStaticStringData>.Instance.GetGuildSystemString("guildMissionMessage");
				// Fallback text that names the step code; it is replaced only when the spec step
				// is found.
				string strText = "Can not find SpecGuildMissionStepInfo : " + guildContributeMission.missionStepCode;
				if(specGuildMissionStepInfo != null)
				{
					// The format string receives the step's name as its first argument and the
					// contribution delta as its second.
					strText = CorgiString.Format( strMissionMessage, specGuildMissionStepInfo.name, guildContributeMission.delta);
				}
				widgetSystemMessage.ShowMessage( strText, 2);
			}
		}
	}
    }
}
