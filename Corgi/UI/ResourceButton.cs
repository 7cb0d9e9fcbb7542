/*
 * Delegates the price display and enable state of this button to a serialized ResourceButtonLabel,
 * and each property forwards to that label or does nothing without it. On click, if the price is
 * in gems, the player lacks them and no forced tutorial step runs, the gem shop opens instead of
 * normal handling.
 */
using UnityEngine;

namespace Corgi.UI 
{
	public class ResourceButton : UIButtonIDEx {
		[SerializeField]
		protected ResourceButtonLabel resourceButtonLabel = null;
		
		public ResourceButtonLabel ResourceButtonLabel
		{ 
			get { return resourceButtonLabel; } 
		}
		
		public int RequiredResource 
		{
			get
			{
				// -1 means no label is attached.
				return resourceButtonLabel != null ? resourceButtonLabel.RequiredResource : -1;
			}
			set
			{
				if(resourceButtonLabel != null)
				{
					resourceButtonLabel.RequiredResource = value;
				}
			}
		}
		
		public string FormerText
		{
			set
			{
				if(resourceButtonLabel != null)
				{
					resourceButtonLabel.FormerText = value;
				}
			}
		}
		
		public string LatterText
		{
			set
			{
				if(resourceButtonLabel != null)
				{
					resourceButtonLabel.LatterText = value;
				}
			}
		}
		
		public bool ExternalCondition
		{
			set 
			{
				if(resourceButtonLabel != null)
				{
					resourceButtonLabel.ExternalCondition = value;
				}
			}
		}
		
		protected override void Start () {
			base.Start();
			
			if(resourceButtonLabel != null)
			{
				// Gives the label the base class's UIButton so the label can enable or disable it
				// as resources change.
				resourceButtonLabel.SetButtonComponent(_buttonComp);
			}
		}
		
		void OnDestroy()
		{
			resourceButtonLabel = null;			
		}
		
		protected override void OnClickHandler(ButtonEvent triggerHandler)
		{
			if(resourceButtonLabel != null && !TutorialManager.Instance.IsForceProgressing
				&& !resourceButtonLabel.HaveEnoughResource() && 
				resourceButtonLabel.ResourceType == ResourceType.Gem)
			{
				GemShopDialog gemUI = GamePhaseManager.Instance.GetGemShopDialog();
				if(gemUI != null)
				{
					gemUI.Open();
					// Only returns early when the shop dialog exists; otherwise the normal click
					// handling still runs.
					return;	
				}				
			}
			base.OnClickHandler(triggerHandler);
		}		
	}
}
