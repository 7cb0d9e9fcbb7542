/*
 * Stores a From and To vector pair, both zero until set, with plain read and write access.
 */
using UnityEngine;

namespace Corgi.Art
{
	public class SkillEffectTransformInfo : MonoBehaviour {
		
		protected Vector3 _from = Vector3.zero;
		protected Vector3 _to = Vector3.zero;


		public Vector3 From
		{
			get { return _from; }
			set { _from = value; }
		}


		public Vector3 To
		{
			get { return _to; }
			set { _to = value; }
		}
	}
}
