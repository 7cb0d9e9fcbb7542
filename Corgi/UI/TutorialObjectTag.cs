/*
 * MonoBehaviour that labels a scene object with a tutorial tag name so tutorial code can find it
 * by string. It also stores a highlight flag, a parent transform and two layers for other code to
 * read. Tag comparisons trim whitespace on both sides. The static lookups search either every
 * active object in the loaded scenes or all children of a given object, inactive ones included.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI
{
	public class TutorialObjectTag : MonoBehaviour
	{
		[SerializeField]
		private string _tagName;

		private Transform _parentTrans = null;

		private bool _isHighlighted = false;
		private CorgiLayer _layer = CorgiLayer.TutorialUILayer;
		private CorgiLayer _panelLayer = CorgiLayer.TutorialUILayer;


		#region 프로퍼티
		public string TagName
		{
			get { return _tagName; }
		}

		public bool IsHighlighted
		{
			get { return _isHighlighted; }
			set { _isHighlighted = value; }
		}

		public Transform ParentTrans
		{
			get { return _parentTrans; }
			set { _parentTrans = value; }
		}
		#endregion


		#region public meghods
		public void SetTutorialTag(string tagName)
		{
			_tagName = tagName.Trim();
		}


		public void SetTutorialTag(string tagName, int index)
		{
			// The index is appended directly to the trimmed name, so "Slot" and 2 become "Slot2".
			SetTutorialTag(CorgiString.Format("{0}{1}", tagName.Trim(), index));
		}


		public bool HasTutorialTag(string tagName)
		{
			if (tagName.Trim() == _tagName.Trim())
				return true;
			else
				return false;
		}


		/// <summary> 튜토리얼에서 사용하는 객체 태그를 찾아 반환합니다 </summary>
		public static TutorialObjectTag GetTutorialObject(string objectTagName)
		{
			return GetTutorialObject(null, objectTagName);
		}


		/// <summary> 튜토리얼에서 사용하는 객체 태그를 찾아 반환합니다 </summary>
		public static TutorialObjectTag GetTutorialObject(GameObject parentGameObject, string objectTagName)
		{
			if (string.IsNullOrEmpty(objectTagName))
				return null;

			TutorialObjectTag[] objects = null;
			// Without a parent, FindObjectsOfType returns only active objects; with a parent, the
			// true argument also includes inactive children.
			if (parentGameObject == null)
				objects = FindObjectsOfType<TutorialObjectTag>();
			else
				objects = parentGameObject.transform.GetComponentsInChildren<TutorialObjectTag>(true);


			// Returns the first match in the array's order, so duplicate tags resolve to whichever
			// object Unity lists first.
			foreach (TutorialObjectTag objTag in objects)
			{
				if (objTag != null && objTag.HasTutorialTag(objectTagName))
					return objTag;
			}

			return null;
		}


		/// <summary> 튜토리얼에서 사용하는 객체 태그를 찾아 모두 반환합니다 </summary>
		public static List<TutorialObjectTag> GetTutorialObjectList(string objectTagName)
		{
			return GetTutorialObjectList(null, objectTagName);
		}


		/// <summary> 튜토리얼에서 사용하는 객체 태그를 찾아 모두 반환합니다 </summary>
		public static List<TutorialObjectTag> GetTutorialObjectList(GameObject parentGameObject, string objectTagName)
		{
			if (string.IsNullOrEmpty(objectTagName))
				return null;


			// An empty tag name returns null, but a search with no matches returns an empty list.
			List<TutorialObjectTag> objTagList = new List<TutorialObjectTag>();

			TutorialObjectTag[] objects = null;
			if (parentGameObject == null)
				objects = FindObjectsOfType<TutorialObjectTag>();
			else
				objects = parentGameObject.transform.GetComponentsInChildren<TutorialObjectTag>(true);


			foreach (TutorialObjectTag objTag in objects)
			{
				if (objTag != null && objTag.HasTutorialTag(objectTagName))
					objTagList.Add(objTag);
			}

			return objTagList;
		}
		#endregion


		public CorgiLayer GameObjectLayer
		{
			get { return _layer; }
			set { _layer = value; }
		}

		public CorgiLayer PanelLayer
		{
			get { return _panelLayer; }
			set { _panelLayer = value; }
		}
	}
}
