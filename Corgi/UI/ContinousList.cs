/*
 * Holds fixed arrays of effect icons and matching description labels, fills slots by index and
 * hides the unused ones. The paging, height and alignment members return neutral values here and
 * are virtual so a subclass can supply real layout. Start runs Init, which clears all slots once.
 * SetContinous calls Init itself if it runs before Start, and InitTutorialObject marks the list
 * initialized without clearing it.
 */
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 1591
using UnityEngine;

namespace Corgi.UI
{
	public class ContinousList : MonoBehaviour
	{
		public ContinousIcon[] ContinousIconList;
		public UILabel[] ContinousDescriptionList;

		protected bool _initialzied=false;

		public int Count
		{
			get
			{
                return ContinousIconList.Length;
            }
        }

        public virtual int TotalCount
        {
            get
            {
                return 0;
            }
        }

        public virtual float GetHeight()
        {
            return 0.0f;
        }

        public virtual void SetAlignment(int startIndex, int count)
        {

        }

        public virtual void SetLimit(int limitLine, int limitHeight)
        {

        }

        public virtual int SetNextPage()
        {
            return 0;
        }

        public virtual int SetPrevPage()
        {
            return 0;
        }

        public virtual bool HasPrevPage()
        {
            return false;
        }

        public virtual bool HasNextPage()
        {
            return false;
        }

        public virtual bool HasMultiPage()
        {
            return false;
        }

        void Start() {
			Init();
		}

		protected void Init()
		{
			if(_initialzied)
			{
				return;
			}
            
			// Clear is virtual, so a subclass override runs during Init.
			Clear();

			_initialzied = true;
		}

		public void InitTutorialObject()
		{
			_initialzied = true;
		}

		public virtual void Clear()
		{
			ClearFrom(0);
		}

		/// <summary>
		/// Clears from index to the end of each array separately, since the two arrays may differ
		/// in length.
		/// </summary>
		public void ClearFrom(int index)
		{
			if(ContinousIconList != null){
				for(int i=index;i<ContinousIconList.Length;i++)
				{
					ClearContinous(i);
				}
			}

			if(ContinousDescriptionList != null)
			{
				for(int i=index;i<ContinousDescriptionList.Length;i++)
				{
					SetContinousDesc(i,null);
				}
			}
		}

		public void ClearContinous(int index)
		{
			// An index at or past the end returns without changing anything.
			if(index>=ContinousIconList.Length)
			{
				return;
			}

			ContinousIcon ContinousIcon = ContinousIconList[index];
			if(ContinousIcon!=null){
				// Cancels tweens so a running ShowNewEffect animation does not keep changing a
				// hidden icon.
				LeanTween.cancel (ContinousIcon.gameObject);
				ContinousIcon.Clear();
				ContinousIcon.gameObject.SetActive(false);
			}
		}

		public ContinousIcon GetContinousIcon(int index )
		{
			if(index>=ContinousIconList.Length)
			{
				return null;
			}

			return ContinousIconList[index];
		}

		public UILabel GetContinousDesc(int index)
		{
			if(index>=ContinousDescriptionList.Length)
			{
				return null;
			}

			return ContinousDescriptionList[index];
		}

		public void SetLastContinousIndex(int lastIndex)
		{
			// When lastIndex reaches Count, the last icon becomes an overflow marker with no stack
			// and a dispellable Buff frame. For example, with Count 8 and lastIndex 8, icon 7 is
			// changed.
			if(lastIndex>=Count)
			{
				ContinousIcon ContinousIcon = GetContinousIcon(Count-1);
				if (ContinousIcon != null)
				{
					ContinousIcon.SetIcon("icon_buff_stack_over");
					ContinousIcon.SetStack(0);
					ContinousIcon.SetCanDispel(SkillContinuousType.Buff, true);
				}
			}
		}

		public virtual void SetContinous(int index, string iconName, SkillContinuousType ContinousType,int duration,int stackCount,bool canDispel, string desc=null)
		{
			if(!_initialzied)
			{
				Init();
			}

			ContinousIcon ContinousIcon = GetContinousIcon(index);
			if (ContinousIcon != null)
			{
				ContinousIcon.gameObject.SetActive(true);
				ContinousIcon.SetIcon(iconName);
				ContinousIcon.ContinousType = ContinousType;
				ContinousIcon.Duration = duration;
				ContinousIcon.SetStack(stackCount);
				ContinousIcon.SetCanDispel(ContinousType, canDispel);
			}

			// A null description leaves the old label text in place, while ClearFrom and
			// HideContinousFrom blank it.
			if(desc!=null)
			{
				SetContinousDesc(index,desc,ContinousType);
			}
		}

		public void HideContinousFrom(int index)
		{
			if(ContinousIconList != null){
				for(int i=index;i<ContinousIconList.Length;i++)
				{
					ClearContinous(i);
				}
			}

			if(ContinousDescriptionList != null)
			{
				for(int i=index;i<ContinousDescriptionList.Length;i++)
				{
					SetContinousDesc(i,null);
				}
			}
		}

		public void SetContinousDesc(int index,string dsec, SkillContinuousType type = SkillContinuousType.Buff)
		{
			if(index>=ContinousDescriptionList.Length)
			{
				return;
			}

			UILabel label = ContinousDescriptionList[index];
			if(label!=null){
				// Taunt text is prefixed with a light red colour code.
				if (type == SkillContinuousType.TAUNT)
				{
					label.text = CorgiString.Format("{0}{1}", CorgiColor.BBC_COLOR_LIGHT_RED, dsec);
				}
				else
				{
					label.text = dsec;
				}
			}
		}

		public void ShowNewEffect(int index)
		{
			ContinousIcon ContinousIcon = GetContinousIcon(index);
			if(ContinousIcon!=null){
				// Pops the icon from double size and half alpha back to normal over 0.3 s with a
				// bounce ease.
				ContinousIcon.transform.localScale = Vector3.one * 2;
				ContinousIcon.SetAlpha(0.5f);
				LeanTween.scale (ContinousIcon.gameObject, Vector3.one, 0.3f).setEase (LeanTweenType.easeOutBounce);
                LeanTween.value(ContinousIcon.gameObject, ContinousIcon.SetAlpha, 0.5f, 1f, 0.3f).setEase(LeanTweenType.easeOutBounce);
			}
		}
	}
}
