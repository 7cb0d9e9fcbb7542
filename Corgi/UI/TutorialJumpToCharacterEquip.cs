/*
 * Variant of the skill-book jump command that reuses its param0 parsing of _characterCode but asks
 * the popup manager for the equipment jump instead.
 */
namespace Corgi.UI
{
	public class TutorialJumpToCharacterEquip : TutorialJumpToCharacterSkillBook
	{
		public override void Execute(TutorialPopupType popupType)
		{
			TutorialPopupManager myManager = Singleton<TutorialManager>.Instance.GetTutorialPopupManager(popupType);
			if (myManager != null)
			{
				myManager.ExecuteJumpToCharacterEquip(_characterCode);
			}
		}
	}
}
