using System;

namespace Corgi.Spec
{
	// Root of every spec record: which sheet and category a row belongs to, and the steps a row
	// goes through (Parse from a JSON row, Init with the loaded tables, OnComplete once all sheets
	// are in). It carries no ProtoMember: only the records' own fields are stored.
	[Serializable]
	public abstract class IStaticSpecData
	{
		public StaticDataCategory Category;
		public StaticDataType DataType;

		public abstract void Init(CorgiStaticDataOrig staticData, CorgiStaticStringDataOrig stringData);

		public abstract bool Parse(JSONObject obj);

		public abstract long Code { get; }

		public virtual void OnComplete()
		{
		}
	}
}
