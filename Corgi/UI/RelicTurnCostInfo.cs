/*
 * Shows a relic skill's turn count and usage count on two labels, and IsEnabled shows or hides the
 * sprite and both labels together.
 */
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class RelicTurnCostInfo : MonoBehaviour 
	{
		public UISprite spriteTurn;
		public UILabel labelTurn;
		public UILabel labelUsage;

		public bool IsEnabled
		{
			set
			{
				if( spriteTurn != null )
					spriteTurn.enabled = value;

				if( labelTurn != null )
					labelTurn.enabled = value;

				if( labelUsage != null )
					labelUsage.enabled = value;
			}
		}

		public void SetRelicSkillInfo( int turn, int usage )
		{
			labelTurn.text = CorgiString.Format("{0}{1}", turn, GameDataString.GetString( "Turn" ) );

			string countStr = GameDataString.GetString( "relicUsageCount" );
			// A usage at or above RELIC_USE_INFINITE shows the CorgiConst.INFINITE text instead of
			// a number.
			if( usage >= CorgiConst.RELIC_USE_INFINITE )
			{
				labelUsage.text = CorgiString.Format( countStr, CorgiConst.INFINITE );
			}
			else
			{
				labelUsage.text = CorgiString.Format( countStr, usage.ToString() );
			}
		}
	}
}
