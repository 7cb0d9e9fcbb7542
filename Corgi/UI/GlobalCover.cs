/*
 * Registers the shared SimpleCover behaviour under the GlobalCover widget type before base setup
 * runs.
 */
namespace Corgi.UI
{
	public class GlobalCover : SimpleCover
	{
		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.GlobalCover;

			base.Awake();
		}
	}
}
