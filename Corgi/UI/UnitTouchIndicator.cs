/*
 * Touch hint for a unit: a particle effect started partway through, and a sprite whose name is set
 * on demand. Play drives only the particles, SetSprite shows the sprite, and Stop hides both.
 */
namespace Corgi.UI
{
using UnityEngine;

public class UnitTouchIndicator : MonoBehaviour
{
	[SerializeField]
	UISprite _touchIndicatorSprite = null;
	[SerializeField]
	ParticleSystem _touchIndicatorEffect = null;
    
	public void Play(float startTime)
	{
		if (null != _touchIndicatorEffect)
		{
			_touchIndicatorEffect.gameObject.SetActive(true);
			// Advances the particles by startTime seconds from a restart, so they appear already
			// in progress.
			_touchIndicatorEffect.Simulate(startTime, true);
			_touchIndicatorEffect.Play(true);
		}
	}

	public void Stop()
	{
		if (null != _touchIndicatorEffect)
		{
			_touchIndicatorEffect.Stop(true);
			// Removes live particles so none linger when the effect is enabled again.
			_touchIndicatorEffect.Clear(true);
			_touchIndicatorEffect.gameObject.SetActive(false);
		}

		if (null != _touchIndicatorSprite)
		{
			_touchIndicatorSprite.alpha = 0f;
		}
	}

	public void SetSprite(string spriteName)
	{
		if (null != _touchIndicatorSprite)
		{
			_touchIndicatorSprite.spriteName = spriteName;
			_touchIndicatorSprite.alpha = 1f;
			// Resizes the sprite to the new image's pixel size.
			_touchIndicatorSprite.MakePixelPerfect();
		}
	}
}
}
