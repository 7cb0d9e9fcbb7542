/*
 * Overrides the base tween settings: starts with no delay and scales to 1.5 times.
 */
using UnityEngine;

namespace Corgi.UI
{
	public class NewButtonTweener : ButtonTweener
	{
		void Awake()
		{
			_startDelay = 0.0f;
			_scaleTo = Vector3.one * 1.5f;
		}
	}
}
