using UnityEngine;

namespace Corgi.GameLogic
{
	/// <summary>
	/// resource garage.
	/// Store이후 SetActive(false)되어있지만, resource pool 리소스들을 reserve하고있어서 Dispose되지않습니다.
	/// </summary>
	public class ResourceGarage : MonoSingleton<ResourceGarage>
	{
		/// <summary>
		/// Null is ignored. Objects are hidden and parented under this singleton, so they persist
		/// with it.
		/// </summary>
		public void Store(GameObject obj)
		{
			if (null != obj)
			{
				obj.SetActive(false);
				obj.transform.parent = transform;
			}
		}
	}
}
