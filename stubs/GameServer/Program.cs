// Stand-in for the game's server side: the country lookup (CDS), the CDN files, the game
// server's JSON endpoints and the guild chat socket, all on 127.0.0.1.
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		/// <summary>
		/// GameServer [--port N] [--chat-port N] [--data DIR]. Port 0 picks a free one; the chosen
		/// ports are printed on the first lines. Runs until Ctrl-C or until the process is ended.
		/// </summary>
		public static int Main(string[] args)
		{
			int port = 18080, chatPort = 0;
			string dataDir = null;
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--port") port = int.Parse(args[++i]);
				else if (args[i] == "--chat-port") chatPort = int.Parse(args[++i]);
				else if (args[i] == "--data") dataDir = args[++i];
			}

			Server server = new Server(port, chatPort, dataDir);
			server.Start();
			Console.WriteLine("GameServer http " + server.BaseUrl + " chat 127.0.0.1:" + server.ChatPort);

			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
			AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
			stop.WaitOne();
			server.Stop();
			return 0;
		}
	}
}
