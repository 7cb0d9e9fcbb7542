/*
 * Sends unauthenticated data requests: two checks (/data/check and /data/checkBinary) and a fetch
 * from /data/getEncrypted. Each constructor calls NoAuth before setting Url and validating Params.
 * The fetch can send no name, a single name, or a list of names under "nameArray".
 */
using System.Collections.Generic;

public class DataCheck : CorgiRequest
{
	public DataCheck (CorgiRequestCallback callback) : base (callback)
	{
		NoAuth ();
		Url = "/data/check";
		
		validateParams (Params);
	}		
}
public class DataCheckBinary : CorgiRequest
{
	public DataCheckBinary (CorgiRequestCallback callback) : base (callback)
	{
		NoAuth ();
		Url = "/data/checkBinary";
		
		validateParams (Params);
	}		
}

public class DataGetEncrypted : CorgiRequest
{
	public DataGetEncrypted (CorgiRequestCallback callback) : base (callback)
	{
		NoAuth ();
		Url = "/data/getEncrypted";
		
		validateParams (Params);
	}
	
	public DataGetEncrypted (string dataName, CorgiRequestCallback callback) : base (callback)
	{
		NoAuth ();
		Url = "/data/getEncrypted";
		
		Params.AddField ("name", dataName);
		validateParams (Params);
	}	
	
	/// <summary>
	/// Each name is added to one JSON object, in list order; an empty list still sends an empty
	/// nameArray.
	/// </summary>
	public DataGetEncrypted (List<string> dataNames, CorgiRequestCallback callback) : base (callback)
	{
		NoAuth ();
		Url = "/data/getEncrypted";
		
		var jobj = new JSONObject ();
		foreach (string dataName in dataNames) 
		{
			jobj.AddField (dataName);
		}
		
		Params.AddField ("nameArray", jobj);
		validateParams (Params);
	}
}
