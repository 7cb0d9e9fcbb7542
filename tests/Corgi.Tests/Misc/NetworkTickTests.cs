/*
 * Starts a local game server, points the client singleton at it, and starts CorgiThread through
 * its ICorgiInit calls. The test then queues one request and polls the client for a response. The
 * callback runs only when ProcessResponse is called. The finally block stops the server and resets
 * the singleton even when an assertion fails.
 */
using System.Reflection;
using System.Threading;
using Corgi;
using Xunit;

namespace Corgi.Tests.Misc
{
	/// <summary>The network tick: CorgiThread sends the queued requests on its own thread.</summary>
	[Collection("engine")]
	public class NetworkTickTests : MiscFixture
	{
		[Fact]
		public void TheNetworkThreadSendsQueuedRequests_AndDoesNotKeepTheProcessAlive()
		{
			GameServer.Server.Quiet = true;
			GameServer.Server server = new GameServer.Server(0, 0, null);
			server.Start();
			try
			{
				Singleton<CorgiClient>.Destory();
				Singleton<CorgiClient>.Instance.SetForceCurrServerAddress(server.BaseUrl);
				ICorgiInit thread = new CorgiThread();
				thread.Awake();
				thread.Start();
				// The private _Thread field is read by reflection to check that it is a background
				// thread, which the runtime does not wait on at process exit.
				Assert.True(((Thread)typeof(CorgiThread).GetField("_Thread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(thread)).IsBackground);

				bool answered = false;
				CorgiRequest check = new DataCheckBinary(req => answered = req.IsOk);
				Singleton<CorgiClient>.Instance.Request(check);
				CorgiRequest done = null;
				// Polls for at most 100 × 50 ms, which is 5 seconds.
				for (int i = 0; i < 100 && done == null; i++)
				{
					Thread.Sleep(50);
					done = Singleton<CorgiClient>.Instance.Response();
				}
				Assert.Same(check, done);
				// The callback has not run by this point: answered changes only inside
				// ProcessResponse.
				done.ProcessResponse();
				Assert.True(answered);
			}
			finally
			{
				server.Stop();
				Singleton<CorgiClient>.Destory();
			}
		}
	}
}
