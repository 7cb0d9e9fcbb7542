/*
 * Shows or hides a guide arrow by setting its sprite's alpha to 1 or 0, and switches the object's
 * collider along with it.
 */
using UnityEngine;

namespace Corgi.UI
{
	public class SkillEquipGuideArrow : MonoBehaviour 
	{
	    [SerializeField]
		private UISprite arrowSprite;
		
		public void SetEnabled(bool enabled)
		{
			if(arrowSprite != null)
				arrowSprite.alpha = (enabled) ? 1.0f : 0.0f;
			
			if(GetComponent<Collider>() != null)
				GetComponent<Collider>().enabled = (enabled) ? false : true;
		}

	}
}
