/*
 * Shows the app version on this object's UILabel and the resource patch version on a second label,
 * both wrapped in a color tag.
 */
using UnityEngine;
using Corgi;

namespace Corgi.UI
{
	public class LabelBuildVersion : MonoBehaviour
	{	
		public UILabel _label;
		public UILabel _labelResourceVersion;

		void Awake()
		{
			_label = this.GetComponent<UILabel>();
		}

		void Start()
		{
			if(_label!=null)
			{
				// Stays "N/A" if the build version cannot be loaded.
				_label.text = "N/A";
				if(CorgiVersion.LoadBuildVersion())
				{
					string str = string.Empty;
					switch(CorgiVersion.GetVersionType())
					{
					// QA and DEV builds show the build version; every other type loads and shows
					// the market version.
					case CorgiVersion.eVersionType.E_QA:
					case CorgiVersion.eVersionType.E_DEV:
						str = CorgiVersion.BuildVersion;
						break;

					default:
						CorgiVersion.LoadMarketVersion();
						str = CorgiVersion.MarketVersion;
						break;
					}
					
					// Debug builds append "_DEBUG " with its trailing space inside the tag.
					if(Debug.isDebugBuild)
						str += "_DEBUG ";

					_label.text = CorgiString.Format("[796b55]v{0}[-]", str);
				}
			}

			if(_labelResourceVersion != null)
			{
				_labelResourceVersion.text = CorgiString.Format("[796b55]{0}[-]", ResourcePatch.Instance.VERSION);
			}
		}	
	}
}
