/*
 * Prepares and starts an exploration from the party select popup. SetExploreDungeonInfo resolves
 * the dungeon group spec (normal first, then heroic), records whether it is heroic, caches the
 * base explore time and writes the dungeon label. Open then rewrites that label with the time
 * reduced by CalcExploreTime, showing the VIP discount when there is one. The start button sends
 * ExploreStart with the selected party. Its callback closes this popup, rebuilds the dungeon's
 * world map flags from the returned characters and opens the explore info dialog for that dungeon
 * group.
 */
using System.Collections.Generic;
using Corgi;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;
using Corgi.UI;
using UnityEngine;

namespace Corgi.UI
{
	public class ExplorePartySelectPopup : NewPartySelectPopup
	{
		public UILabel labelDungeonName;
		public GameObject groupVipTag;
		public UILabel labelVipBonus;

		protected long		_dungeonGroupCode;

		/// <summary>
		/// Holds the base explore time from the explore spec, set by SetExploreDungeonInfo and read
		/// by SetTimeDiscount.
		/// </summary>
		protected int _cachedExploreTime;
		private string _dungeonName;

		protected SpecDungeonGroupInfo _cachedDungeonInfo;

		private bool isHeroic;

		public long DungeonGroupCode
		{
			get{ return _dungeonGroupCode;}
		}

		void OnDestroy()
		{
			_cachedDungeonInfo = null;
		}

		/// <summary>
		/// Returns the explore spec's stamina for the cached dungeon. It returns -1 with a warning
		/// when no dungeon is cached or the dungeon has no explore spec.
		/// </summary>
		public override int CurrentSelectedDungeonStamina
		{
			get{
				var stamina = -1;

				if( null != _cachedDungeonInfo )
				{
					var specExploreInfo = CorgiLogicHelper.GetExploreInfoBySeason1DungeonGroupCode( _cachedDungeonInfo.code );
					if( null != specExploreInfo )
					{
						stamina = specExploreInfo.exploreStamina;
					}
				}

				if( -1 == stamina )
				{
					Debug.LogWarning( "CurrentSelectedDungeonStamina == -1 : " + _dungeonGroupCode.ToString() );
				}

				return stamina;
			}
		}

		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.ExplorePartySelectDialog;
			base.Awake();
			currentPartyType = ePartySelectType.eParty_Explore;
		}

		public override void Open()
		{
			base.Open ();

			SetTimeDiscount();
		}

		void SetTimeDiscount()
		{
			if( null == _cachedDungeonInfo )
				return;
			
			if (groupVipTag != null) {
				groupVipTag.SetActive (false);
			}

			// CalcExploreTime applied to 100 gives the remaining share of the time, so the
			// discount is the rest: if it returns 80, rate is 20 and the label reads -20%. With no
			// discount the VIP tag stays hidden and the label from SetExploreDungeonInfo is kept.
			var rate = 100 - CorgiLogicHelper.CalcExploreTime (100);
			if (rate <= 0)
				return;
			
			if (groupVipTag != null) {
				groupVipTag.SetActive (true);
			}

			labelVipBonus.text = CorgiString.Format("-{0}%", rate);

			var exploreTime = CorgiLogicHelper.CalcExploreTime (_cachedExploreTime);
			
			var minute = exploreTime / 60;
			var second = exploreTime - (minute * 60);

			if( null == _cachedDungeonInfo )
				return;
			
			var exploreInfo = CorgiLogicHelper.GetExploreInfoBySeason1DungeonGroupCode(_cachedDungeonInfo.code);
			if( exploreInfo != null )
			{
				var exploreName = _cachedDungeonInfo.ExploreName;
				var level = exploreInfo.exploreLevel;

				var text = global::Singleton<global::CorgiStaticStringData>.Instance.GetString( LangStringType.labelString, "ExploreDungeonInfoVip" );
				if( null != labelDungeonName )
				{
					labelDungeonName.text = CorgiString.Format (text, exploreName, minute, second, level);
				}
			}
		}

		public void SetExploreDungeonInfo(long dungeonGroupCode)
		{
			_dungeonGroupCode = dungeonGroupCode;

			var dungeonGroupInfo = CorgiLogicHelper.GetSpecDungeonGroupInfo(dungeonGroupCode);

			// isHeroic records that the normal spec lookup failed and the heroic table was tried.
			// It is sent with ExploreStart.
			isHeroic = false;
			if( null == dungeonGroupInfo )
			{
				dungeonGroupInfo = CorgiLogicHelper.GetSpecHeroicDungeonGroupInfo(dungeonGroupCode);
				isHeroic = true;
			}

			if (dungeonGroupInfo != null) 
			{
				_cachedDungeonInfo = dungeonGroupInfo;
				var exploreInfo = CorgiLogicHelper.GetExploreInfoBySeason1DungeonGroupCode(dungeonGroupInfo.code);
				// When the group has no explore spec, the label, cached time and name keep their
				// previous values.
				if( exploreInfo != null )
				{
					var exploreTime = exploreInfo.exploreTime;
					// Splits the seconds into whole minutes and the remainder; for example, 125
					// gives 2 minutes and 5 seconds.
					var minute = exploreTime / 60;
					var second = exploreTime - (minute * 60);

					var text = global::Singleton<global::CorgiStaticStringData>.Instance.GetString( LangStringType.labelString, "ExploreDungeonInfo" );
					if( null != labelDungeonName )
					{
						labelDungeonName.text = CorgiString.Format (text, dungeonGroupInfo.ExploreName, minute, second, exploreInfo.exploreLevel);
					}
					
					_cachedExploreTime = exploreTime;
					_dungeonName = dungeonGroupInfo.ExploreName;
				}
			}
		}

		public void OnClickExploreStartButton()
		{
			if (Player.Instance.IsInventoryFull()) 
			{
				Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI ();
				if (dialog) 
				{
					var text = GameDataString.GetString ("DialogTextExploreStartErrorInventoryFull");
					dialog.ShowDialog (text, DialogType.OKOnly);

					return;
				}
			}

			// canStart becomes false as soon as any party slot holds a member. It stays true only
			// for an empty party, which shows the not-selected notice.
			var canStart = true;
			var partyList = GetPartyMemeberList();
			foreach( var member in partyList )
			{
				if( null != member )
				{
					canStart = false;
					break;
				}
			} 

			if( canStart )
			{
                Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
                if (dialog)
                {
                    dialog.ShowDialog(GameDataString.GetString("ExploreNotSelectParty"), DialogType.OKOnly);
                    dialog.Title = GameDataString.GetString("DialogNotice");
                }

				return;
			}

			CorgiClient.Instance.Request( new ExploreStart( isHeroic, _dungeonGroupCode, partyList, OnExploreStartCallback ) );
		}

		protected void OnExploreStartCallback( CorgiRequest req )
		{
			if( false == req.IsOk )
				return;

			Close();

			var obj = req as ExploreStart;
			List<string> charList = obj.CharList;

			if( null != MonoSingleton<WorldmapBuilder>.instance && WorldmapBuilder.IsInit )
			{
				WorldmapDungeonFlag dungeonFlag = MonoSingleton<WorldmapBuilder>.instance.GetDungeonFlag( _dungeonGroupCode );
				if( null != dungeonFlag )
				{
					dungeonFlag.ResetAllExploreFlag();
					dungeonFlag.SetExploreTimeGauge( 0.0f );

					// Flags are cleared first, then one flag is added for each returned
					// character's type; null ids are skipped.
					for( int cIdx = 0; cIdx < charList.Count; cIdx ++ )
					{
						if( null == charList[ cIdx ] )
							continue;

						Corgi.GameLogic.CharacterItem character = Player.Instance.GetCharacter( charList[ cIdx ] );
						dungeonFlag.AddExploreFlag( character.CharType );	
					}
				}
			}

            worldSceneManager.dugeonListPanel.Close();

            // The info dialog is reopened for the dungeon group code carried back on the request.
            var infoDialog = Singleton<GamePhaseManager>.Instance.GetExploreInfoDialog();
            if (null != infoDialog)
            {
                infoDialog.SetExploreInfo(obj.DungeonGroupCode);
                infoDialog.Open();
            }
		}
	}
}
