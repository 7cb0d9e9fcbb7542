/// <summary>
/// Background request that never times out and, on any error message, discards it and calls
/// OnNtyEnd on itself.
/// </summary>
public class CorgiRequestIgnoreError : CorgiRequest
{
    public CorgiRequestIgnoreError(CorgiRequestCallback callback) : base(callback) { }

    public override void ProcessError(string msg)
    {
        OnNtyEnd(this);
    }

    public override bool IgnoreTimeout()
    {
        return true;
    }

    public override bool IsBackground
    {
        get { return true; }
    }


}
