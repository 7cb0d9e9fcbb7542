using System.Threading;

namespace Corgi
{
    /// <summary>
    /// Calls CorgiClient.Tick about every 100 ms on its own thread, off Unity's main thread. The
    /// thread is a background one, so it ends with the process. Awake must run before Start.
    /// </summary>
    public class CorgiThread : ICorgiInit
    {
        Thread _Thread;
        global::CorgiClient _ClientProxy;

        public CorgiThread()
        {
        }

        void ICorgiInit.Awake()
        {
            _Thread = new Thread(ThreadMain) { IsBackground = true };
            _ClientProxy = global::Singleton<global::CorgiClient>.Instance;
        }
        void ICorgiInit.Start()
        {
            _Thread.Start();
        }

        void ICorgiInit.Update()
        {
        }

        void ICorgiInit.Destroy()
        {
        }

        void ThreadMain( )
        {
            while (true)
            {
                if (null != _ClientProxy)
                {
                    _ClientProxy.Tick();
                }
                Thread.Sleep(100);
            }
        }
    }
}
