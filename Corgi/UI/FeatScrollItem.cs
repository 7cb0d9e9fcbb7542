/*
 * Shows one earned feat in a list and lets the player equip it as their title or remove it. Set
 * caches the FeatInfo and fills text, date, flag and badge from the static spec; the
 * selected-state visuals depend on the title code in use and can be updated later without a full
 * Set. The select button sends a set-title request and forwards the reply to the owning popup.
 */
using UnityEngine;
using System;

using Corgi.Spec;
using Corgi.Protocol;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class FeatScrollItem : MonoBehaviour
	{
		public UILabel labelFeatName;
		public UILabel labelDesc;
		public UILabel labelFeatTitle;
		public UILabel labelDate;
		public UILabel labelSelected;

		public UIButtonIDEx buttonSelect;
		public UISprite FlagSprite;
		public UISprite FeatIcon;
		public UISprite SelectionSprite;

		[HideInInspector] public AchievementPopupManager owner = null;

		/// <summary>
		/// Set keeps this even when the spec lookup fails, so UpdateSelectTitleState and
		/// OnUseFeatTitle still work for that row.
		/// </summary>
		FeatInfo cachedFeatInfo;

		void OnDestroy()
		{
			cachedFeatInfo = null;
		}

		public void Set(FeatInfo featInfo, int usingTitleCode)
		{
			if(featInfo == null)
				return;

			cachedFeatInfo = featInfo;

			StaticSpecData data = Singleton<CorgiStaticData>.Instance.GetData("featInfo", featInfo.featCode);
			if(data == null) return;

			SpecFeatInfo specFeatInfo = data as SpecFeatInfo;
			
			labelFeatName.text = specFeatInfo.subject;
			labelDesc.text = specFeatInfo.desc;
			labelFeatTitle.text = specFeatInfo.title;
			// accomplishTime must be a date string that DateTime.Parse accepts, or the parse
			// throws.
			labelDate.text = DateTime.Parse(featInfo.accomplishTime).ToShortDateString();

			string spFlagName = SpriteNameStringHelper.GetFeatTypeFlag(specFeatInfo.grade);
			string spFeatName = SpriteNameStringHelper.GetFeatBadgeIcon(specFeatInfo.badge);

			Singleton<UIAtlasManager>.Instance.SetUISprite(FlagSprite, CorgiConst.UNIT_PORTRAIT, spFlagName);
			Singleton<UIAtlasManager>.Instance.SetUISprite(FeatIcon, CorgiConst.UNIT_PORTRAIT, spFeatName);

			
			SelectTitleState(featInfo, usingTitleCode);
		}

		public void UpdateSelectTitleState(int usingTitleCode)
		{
			if(cachedFeatInfo == null) return;
			SelectTitleState(cachedFeatInfo, usingTitleCode);
		}

		/// <summary>
		/// The feat that matches the title in use shows its selection marker and a Dismiss button;
		/// every other feat hides both and offers Select.
		/// </summary>
		void SelectTitleState(FeatInfo featInfo, int usingTitleCode)
		{
			if (featInfo.featCode == usingTitleCode)
			{
				SelectionSprite.alpha = 1.0f;
				labelSelected.alpha = 1.0f;
				if (buttonSelect != null) // 해제
				{
					buttonSelect.Label = GameDataString.GetString("Dismiss");
				}
			}
			else
			{
				SelectionSprite.alpha = 0.0f;
				labelSelected.alpha = 0.0f;
				if (buttonSelect != null) // 선택
				{
					buttonSelect.Label = GameDataString.GetString("Select");
				}
			}
		}

		public void EnableSelectButton(bool enable)
		{
			if (buttonSelect != null)
			{
				buttonSelect.gameObject.SetActive(enable);
			}
		}


		//기능명 특기를 사용하는 작업.
		public void OnUseFeatTitle()
		{
			if(cachedFeatInfo == null)
				return;

			// Sending 0 unequips: clicking the feat that is already the player's title clears it
			// instead of setting it again.
			long titleCode = cachedFeatInfo.featCode;

			//이미 장착중이라면 해제
			if(Singleton<Player>.Instance.TitleCode == titleCode)
				titleCode = 0L; // title 0 is no using.

			Singleton<CorgiClient>.Instance.Request(new UserSetTitle(titleCode, OnUserFeatTitleCallback));
		}

		/// <summary>
		/// Forwarded by SendMessage to the owner's method of the same name, so the popup handles
		/// the reply for every row.
		/// </summary>
		void OnUserFeatTitleCallback(CorgiRequest req)
		{
			if(owner != null)
				owner.SendMessage("OnUserFeatTitleCallback", req);
		}
	}
}
