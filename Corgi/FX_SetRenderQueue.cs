/*
 * Gives this object's renderer its own copy of the shared material with renderQueue set, leaving
 * the shared material untouched, and destroys that copy when the component is destroyed.
 */
using UnityEngine;


/// <summary>
/// 设置层级
/// </summary>
public class FX_SetRenderQueue : MonoBehaviour {
	Material mMat;

    /// <summary>
    /// 层级值
    /// </summary>
	public int renderQueue = 3000;

	void Start ()
	{
		Renderer ren = this.GetComponent<Renderer>();

		if(ren == null)
		{
			ParticleSystem ps = this.GetComponent<ParticleSystem>();

			if(ps != null)
			{
				ren = ps.GetComponent<Renderer>();
			}
		}

		if(ren != null)
		{
			mMat = new Material(ren.sharedMaterial);
			mMat.renderQueue = this.renderQueue;
			ren.material = mMat;
		}
	}

	void OnDestroy()
	{
		if(mMat != null)
		{
			Destroy(mMat);
		}
	}
}
