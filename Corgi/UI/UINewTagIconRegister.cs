/*
 * Keeps a static lookup with one tag icon per NewTagIconType. Each instance registers itself in
 * Awake and hides its sprite. In Start it shows or hides that sprite depending on whether the
 * manager reports its type as new. Other code can fetch the icon for a type and call Show on it.
 */
using Corgi.UI;
using System.Collections.Generic;
using UnityEngine;


namespace Corgi.UI
{
	public class UINewTagIconRegister : MonoBehaviour 
	{
		public NewTagIconType type;

		UISprite iconSprite;

		void Awake()
		{
			UINewTagIconRegister.RegisterNewTagIcon (type, this);

			iconSprite = this.GetComponent<UISprite>();

			iconSprite.alpha = 0.0f;
		}

		void Start()
		{
			if (Singleton<NewTagIconManager>.Instance.IsNew (type) == true) 
			{
				Show (true);
			}
			else
			{
				Show (false);
			}
		}

		public void Show(bool isShow)
		{
			if (iconSprite != null) 
			{
				iconSprite.alpha = (isShow == false) ? 0.0f : 1.0f;
			}
		}

		/// <summary>
		/// A later registration for the same type replaces the earlier entry; this class never
		/// removes entries.
		/// </summary>
		private static Dictionary<NewTagIconType, UINewTagIconRegister> _list = new Dictionary<NewTagIconType, UINewTagIconRegister>(); 
		public static UINewTagIconRegister GetNewTagIcon(NewTagIconType type)
		{
			UINewTagIconRegister data = null;
			if (_list.ContainsKey (type) == true)
				data = _list [type];

			return data;
		}

		public static bool RegisterNewTagIcon(NewTagIconType type, UINewTagIconRegister owner)
		{
			if (owner == null)
				return false;

			if (_list.ContainsKey (type) == true) 
			{
				_list [type] = owner;
				return true;
			} 
			else 
			{
				_list.Add (type, owner);
				return true;
			}
		}
	}
}
