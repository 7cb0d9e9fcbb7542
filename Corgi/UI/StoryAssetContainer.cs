/*
 * Tags this widget as StoryAssetContainer, then lets the base Awake register it.
 */
using UnityEngine;
using Corgi;

namespace Corgi.UI
{
	public class StoryAssetContainer : UIWidgetRegister {

		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.StoryAssetContainer;
			base.Awake();
		}

	}
}
