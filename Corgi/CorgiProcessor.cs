/*
 * Runs requests one at a time, holding one active request and a first-in first-out queue behind a
 * lock while the active one moves through Ready, Request, Wait and Response. Enqueue makes a
 * request active only when Ready, GetCurReq hands it to the sender once and marks it Wait,
 * SetResponse or SetError records the result and marks it Response, and Dequeue returns it and
 * promotes the next queued request straight to Request.
 */
using System.Collections;

public class CorgiProcessor
{
    class CorgiResponse
    {
    }

    public enum ReqStatus
    {
        Ready    = 0,
        Request  = 1,
        Wait     = 2,
        Response = 3,
    }

    CorgiRequest _req;

    Queue _waitReqQueue = new Queue();

    object _lock;

    /// <summary>
    /// Starts as Ready, the enum's zero value.
    /// </summary>
    ReqStatus _reqStatus;

    public CorgiProcessor()
    {
        _lock = new object();
    }

    public bool Enqueue(CorgiRequest req)
    {
        lock (_lock)
        {
            if (_reqStatus != ReqStatus.Ready)
            {
                // The request is still kept and runs after the current one, so false only means it
                // did not start now.
                _waitReqQueue.Enqueue(req);
                return false;
            }

            if (_req != null)
            {
                _req = null;
            }

            _req = req;

            _reqStatus = ReqStatus.Request;

            return true;
        }
    }

    public CorgiRequest Dequeue()
    {
        lock (_lock)
        {
            if (_reqStatus != ReqStatus.Response)
                return null;

            if (_req == null)
                return null;

            CorgiRequest req = _req;
            _req = null;

            if (_waitReqQueue.Count > 0)
            {
                // The next queued request becomes active without passing through Ready.
                _reqStatus = ReqStatus.Request;
                _req = _waitReqQueue.Dequeue() as CorgiRequest;
            } else
            {
                _reqStatus = ReqStatus.Ready;
            }

            return req;
        }
    }

    public CorgiRequest GetCurReq()
    {
        lock (_lock)
        {
            if (_reqStatus != ReqStatus.Request)
                return null;

            if (_req == null)
                return null;
            
            _req.PrintDebug();

            // Later calls return null until Dequeue promotes another request, so each request is
            // handed out once.
            _reqStatus = ReqStatus.Wait;

            return _req;
        }
    }

    public bool SetResponse(string response)
    {
        lock (_lock)
        {
            // A result is taken only for a request handed out by GetCurReq; otherwise it asserts
            // and is discarded.
            if (_reqStatus != ReqStatus.Wait)
            {
                DebugUtils.Assert(false);
                return false;
            }

            if (_req == null)
            {
                DebugUtils.Assert(false);
                return false;
            }

            _req.Response = new JSONObject(response);

            _reqStatus = ReqStatus.Response;
            return true;
        }
    }

    public void SetError(string msg)
    {
        lock (_lock)
        {
            if (_reqStatus != ReqStatus.Wait)
            {
                DebugUtils.Assert(false);
                return;
            }

            if (_req == null)
            {
                DebugUtils.Assert(false);
                return;
            }

            _req.SetError(msg);
            _reqStatus = ReqStatus.Response;
        }
    }
}
