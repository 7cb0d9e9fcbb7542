/*
 * Shows or hides one guide arrow for each of a character's skill slots, pairing skill i with arrow
 * i. A null character changes nothing, and skills past the end of the arrow array get no arrow.
 */
using UnityEngine;
using Corgi.GameLogic;


namespace Corgi.UI
{
	public class SkillEquipGuide : MonoBehaviour 
	{
		[SerializeField]
		private SkillEquipGuideArrow[] SelectGuideArrows;
		
		public void Set(CharacterItem characterItem)
		{
			if(characterItem == null)
				return;
			
			for(int i=0; i<characterItem.Skills.Count; ++i)
			{
				SkillBook sb = characterItem.Skills[i];
				SkillEquipGuideArrow arrow = GetSelectGuide(i);
				if(arrow != null && sb != null)
				{
					// The arrow is off only when the slot is both blank and locked. A blank
					// unlocked slot or a filled locked slot still shows it.
					bool enabled = !(sb.IsBlank && sb.IsLocked);
					arrow.SetEnabled(enabled);
				}
			}
		}
		
		private SkillEquipGuideArrow GetSelectGuide(int index)
		{
			if(index<0 || index>=SelectGuideArrows.Length)
				return null;
			
			return SelectGuideArrows[index];
		}
		

	}
}
