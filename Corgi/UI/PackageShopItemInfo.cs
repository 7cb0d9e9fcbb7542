/*
 * Holds a package entry's type text, long code and stack count, set only by the constructor and
 * read through getters. A default instance has a null type and zero code and count.
 */
using UnityEngine;


namespace Corgi.UI
{
	public struct PackageShopItemInfo
	{
		string _type; // 현재는 혹시 모를 상품 이미지용
		long _code;
		int _stackCount;

		public PackageShopItemInfo(string type, long code, int stackCount)
		{
			_type = type;
			_code = code;
			_stackCount = stackCount;
		}

		public string Type
		{
			get { return _type; }
		}

		public long Code
		{
			get { return _code; }
		}

		public int StackCount
		{
			get { return _stackCount; }
		}
	}
}
