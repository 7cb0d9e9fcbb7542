/*
 * Adds no members, so it behaves exactly like GemShopItem under its own component type.
 */
namespace Corgi.UI
{
	public class GemShopDialogItem : GemShopItem 
	{

	}
}
