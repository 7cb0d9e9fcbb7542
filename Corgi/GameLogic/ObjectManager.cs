/*
 * Gives each object instance a stable id from one shared ObjectIDGenerator; OnDestroy swaps in a
 * fresh generator, so numbering restarts.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
namespace Corgi.GameLogic
{
	public class ObjectManager : Singleton<ObjectManager>
	{
		private ObjectIDGenerator _objectIdGenerator = new ObjectIDGenerator();

		public long GetId(object thisObject)
		{
			bool flag;
			return this._objectIdGenerator.GetId(thisObject, out flag);
		}
		
		public void OnDestroy()
		{
			_objectIdGenerator = null;
			_objectIdGenerator = new ObjectIDGenerator();

		}
	}
}
