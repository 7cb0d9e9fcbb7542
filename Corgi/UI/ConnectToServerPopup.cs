/*
 * Popup that shows a fixed connecting message. Start writes the default text into a StringBuilder
 * and copies it to the front and back labels when they are assigned.
 */
using UnityEngine;
using System.Text;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class ConnectToServerPopup : PopupBase
	{
		const string DEFAULT_LOADING_TEXT = "Connecting to Server...";
		const float LOADING_TIME_GAP = 0.3f;

		public UILabel frontLoadingLabel;
		public UILabel backLoadingLabel;

		int    loadingCount     = 0;
		float  loadingDuration  = LOADING_TIME_GAP;
		StringBuilder sb = new StringBuilder ();

		#region  Unity Callbacks

		protected override void Start ()
		{
			base.Start ();

			sb.Append (DEFAULT_LOADING_TEXT);

			if (null != frontLoadingLabel) {
				frontLoadingLabel.text = sb.ToString ();
			}
			if (null != backLoadingLabel) {
				backLoadingLabel.text = sb.ToString ();
			}
		}
		#endregion 	// --- Unity Callbacks --- //
	}
}
