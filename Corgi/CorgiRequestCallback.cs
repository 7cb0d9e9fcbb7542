/// <summary>
/// Called on the main thread with the finished request (CorgiResponseCheck → ProcessResponse).
/// </summary>
public delegate void CorgiRequestCallback(CorgiRequest req);
