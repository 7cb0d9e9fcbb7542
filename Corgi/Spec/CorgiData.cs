/*
 * Returns the spec object for a data type after initialising it with the original static data and
 * static string tables. A null result is returned as is, and Init runs again on every call.
 */
using UnityEngine;
using Corgi;

namespace Corgi.Spec
{
	public static class CorgiData
	{
		public static StaticSpecData GetInstance(StaticDataType type )
		{
            StaticSpecData ret = StaticSpecData.GetInstance(type);
            if (ret != null)
                ret.Init(Singleton<CorgiStaticData>.Instance.GetOrig(), Singleton<CorgiStaticStringData>.Instance.GetOrig());

            return ret;
		}
	}
}
