/*
 * Shows mails in a scroll view that reuses at most maxSlot slot objects. SetMailList fills
 * _cachedMailList, and a coroutine then passes each mail to AddSlotItem, which builds slots until
 * maxSlot is reached and after that only widens the wrap range. When the view scrolls,
 * OnWrapContentInitializeItem refills a reused slot from the cache by index, so the cache,
 * _addedNum and the range must agree. DeleteMail reloads the cache from the player's mailbox and
 * shifts the slots to match.
 */
using Corgi.GameLogic;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Corgi.UI
{
	public class SocialMailScrollList : MonoBehaviour
	{
		public SocialPopupManager owner;
		public delegate void OnInitilizeSlotCallback(GameObject go);
		public OnInitilizeSlotCallback onInitilizeSlot;

		public UIScrollView scrollview;
		public int maxSlot = 6;
		public SlotItemMail baseSlot;

		UIWrapContent _wrapContent;

		List<SlotItemMail> _slotList = new List<SlotItemMail>();
		List<Mail> _cachedMailList = new List<Mail>();
		
		int _addedNum = 0;

		void OnDestroy()
		{
			_cachedMailList.Clear();
		}

		void Awake()
		{
			if (baseSlot != null)
				baseSlot.gameObject.SetActive(false);

			_wrapContent = GetComponentInChildren<UIWrapContent>();
			if (_wrapContent != null)
			{
				_wrapContent.onInitializeItem = OnWrapContentInitializeItem;
			}
		}

		private void AddSlotItem(Mail mail)
        {
			_addedNum++;

			if (_slotList.Count < maxSlot)
            {
				GameObject obj = Instantiate(baseSlot.gameObject);
				
				// The slot is named after its mail index, so SortAlphabetically orders the slots
				// by that index.
				obj.name = (_addedNum - 1).ToString();
				obj.transform.parent = _wrapContent.transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;
				obj.SetActive(true);

				SlotItemMail slot = obj.GetComponent<SlotItemMail>();
				slot.socialPopupManager = owner;
				slot.ownerScrollList = this;
				slot.SetSlotMail(mail);
				
				_slotList.Add(slot);

				SetWrapMinMax(_addedNum - 1, 0);

				_wrapContent.SortAlphabetically();

				Invoke("ScrollviewReposition", 0f);
            }
			else
            {
				// Once maxSlot slots exist, no new slot is built; widening the range lets the
				// existing slots wrap onto the new index.
				SetWrapMinMax(_addedNum - 1, 0);
				_wrapContent.WrapContent();
            }
		}

		void ScrollviewReposition()
		{
			if (scrollview != null)
				scrollview.ResetPosition();
		}

		public void SetMailList(List<Mail> mailList)
		{
			// The same mails, already built as slots, are treated as unchanged, so only the position is reset.
			if (_addedNum == mailList.Count && _cachedMailList.SequenceEqual(mailList))
            {
				Invoke("ScrollviewReposition", 0f);
				return;
            }
			
			Clear();

			_cachedMailList.AddRange(mailList);

			// Stopping by name cancels a build still waiting from an earlier call; if the object
			// is inactive, the cache is filled but no slots are built.
			StopCoroutine("CrtSetMailList");
			if (gameObject.activeInHierarchy)
				StartCoroutine("CrtSetMailList");
		}

		IEnumerator CrtSetMailList()
		{
			yield return 0;

			foreach (Mail mail in _cachedMailList)
			{
				AddSlotItem(mail);
			}

			if (scrollview != null)
				scrollview.ResetPosition();

			yield return 0;
		}

		public void DeleteMail(SlotItemMail mail)
        {
			Mailbox mailbox = Singleton<Player>.Instance.Mailbox;
			
			_cachedMailList.Clear();
			_cachedMailList.AddRange(mailbox.MailList);
			_addedNum = _cachedMailList.Count;
			int idx = mail.mailIndex;

			for(int i = 0; i < maxSlot; i++)
            {
				if (_slotList[i] == null)
					continue;

				if (_slotList[i].mailIndex >= mail.mailIndex)
                {
					if(idx > _addedNum - 1)
                    {
						Clear();
						SetMailList(mailbox.MailList);
						break;
                    }
					else if(idx + (_slotList[i].mailIndex - mail.mailIndex) > _addedNum - 1)
                    {
						Clear();
						SetMailList(mailbox.MailList);
						break;
                    }

					// Since idx equals mail.mailIndex, this index is just the slot's own
					// mailIndex: deleting one of 5 mails leaves 4, so a slot showing 3 gets the
					// mail now at 3, while a slot showing 4 fails the check above and forces a
					// rebuild.
					_slotList[i].SetSlotMail(_cachedMailList[idx + (_slotList[i].mailIndex - mail.mailIndex)]);
                }
            }

			SetWrapMinMax(_addedNum - 1, 0);
        }

		public void Clear()
		{
			_addedNum = 0;

			_cachedMailList.Clear();

			foreach (SlotItemMail s in _slotList)
			{
				Destroy(s.gameObject);
			}
			_slotList.Clear();
		}

		/// <summary>
		/// Turns a highest index into a wrap range running from 0 down to negatives: 5 mails give
		/// SetWrapMinMax(4, 0), so minIndex is -4 and maxIndex is 0; with one mail, minIndex is
		/// forced to -1.
		/// </summary>
		private void SetWrapMinMax(int min, int max)
        {
			_wrapContent.maxIndex = max;
			_wrapContent.minIndex = min;
			_wrapContent.minIndex *= -1;

			if (min == 0)
				_wrapContent.minIndex = -1;
		}

		/// <summary>
		/// 아이템 갱신
		/// 스크롤 시 아이템이 초기화되는 경우
		/// </summary>
		private void OnWrapContentInitializeItem(GameObject go, int wrapIndex, int realIndex)
		{
			SlotItemMail slot = go.GetComponent<SlotItemMail>();
			SlotItemMail baseslot = _slotList[wrapIndex];
			// Indices in this range are zero or negative, so the absolute value is the cache
			// index; an index at or past the mail count leaves the item unchanged.
			int idx = Math.Abs(realIndex);

			if (_addedNum <= idx)
				return;

			Mail mail = _cachedMailList[idx];
			
			slot.gameObject.SetActive(true);

			slot.socialPopupManager = owner;
			slot.ownerScrollList = this;

			slot.name = idx.ToString();
			slot.SetSlotMail(mail);
		}
	}
}
