/// <summary>
/// Asks /data/get for data without authentication, either with no parameters or with one name under
/// "name".
/// </summary>
public class DataGet : CorgiRequest
{
	public DataGet (CorgiRequestCallback callback) : base (callback)
	{
		NoAuth ();
		Url = "/data/get";
		
		validateParams (Params);
	}
	
	public DataGet (string dataName, CorgiRequestCallback callback) : base (callback)
	{
		NoAuth ();
		Url = "/data/get";
		
		Params.AddField ("name", dataName);
		validateParams (Params);
	}	
}
