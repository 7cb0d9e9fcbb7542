/*
 * A popup whose Awake calls SetCloseBasePopup(false) after base setup.
 */
namespace Corgi.UI
{
	public class SimpleCover : PopupBase
	{
		protected override void Awake () {
			base.Awake();
			SetCloseBasePopup(false);
		}
	}
}
