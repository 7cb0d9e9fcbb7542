/*
 * Polls the client each Update for a finished request and lets that request handle its own
 * response; Awake must run first to cache the client.
 */
namespace Corgi
{
    public class CorgiResponseCheck : ICorgiInit
    {
        CorgiClient _client;

        public CorgiResponseCheck()
        {

        }

        void ICorgiInit.Awake()
        {
            _client = Singleton<CorgiClient>.Instance;
        }

        void ICorgiInit.Start()
        {

        }

        void ICorgiInit.Update()
        {
			// At most one finished request is returned per call, so one response is processed per
			// Update.
			CorgiRequest req = _client.Response();
            if (req != null)
            {
                req.ProcessResponse();
            }
        }

        void ICorgiInit.Destroy()
        {

        }
    }
}
