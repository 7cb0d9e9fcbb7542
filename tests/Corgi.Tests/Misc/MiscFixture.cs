using System;
using System.Collections.Generic;
using System.IO;
using Corgi.GameLogic;
using UnityEngine;
using UnityEngine.StandIn;

namespace Corgi.Tests.Misc
{
	/// <summary>
	/// A fresh engine and fresh data singletons for each test; design tables are the test's own rows.
	/// </summary>
	public abstract class MiscFixture : IDisposable
	{
		protected MiscFixture()
		{
			TestWorld.Fresh("misc");
		}

		public virtual void Dispose()
		{
			EngineLoop.Reset();
		}

		/// <summary>A design table (JSON array of rows), as the client buffers a downloaded sheet.</summary>
		protected static void Sheet(string name, string rows)
		{
			CorgiStaticData.Instance.AddPreLoadBuffer(new KeyValuePair<string, string>(name, rows));
		}

		/// <summary>The sign-in reply (as the server sends it): a user with gold and the given characters.</summary>
		protected static void SignIn(int gold, params string[] characters)
		{
			JSONObject gameData = new JSONObject("{\"user\": {\"userId\": \"u1\", \"nickname\": \"tester\", \"gold\": " + gold + "}, \"skillBooks\": [], \"relics\": [], \"friends\": [], \"friendsRequested\": [], \"purchaseHistory\": [], \"characters\": [" + string.Join(",", characters) + "]}");
			Player.Instance.Load(gameData);
		}
	}
}
