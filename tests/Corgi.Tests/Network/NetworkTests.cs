/*
 * Drives the game client's networking against an in-process game server started for each test,
 * covering HTTP requests through CorgiClient's queue, gzipped data replies from a one-shot
 * HttpListener, the chat socket, server choice and version checks loaded by coroutines, a
 * deep-link coupon, an in-app purchase and the back key. The constructor resets the world and the
 * client and user-info singletons and points the client at the new server, so each test starts
 * signed out. Send is the common path: queue, Tick, Response, then ProcessResponse. Tests that
 * need an account go through SignUpAndIn, which stores the userId and authToken that later signed
 * requests use. Chat tests pump the socket client by hand, and coroutines are driven by stepping
 * the engine with short sleeps between steps.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using Corgi;
using Corgi.GameLogic;
using Corgi.Protocol;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Corgi.Tests.Network
{
	/// <summary>
	/// The client's server talk against the stand-in game server (in this process, free ports):
	/// requests go through CorgiClient's queue as the network thread (Tick) and the response
	/// check (Response + ProcessResponse) move them.
	/// </summary>
	[Collection("engine")]
	public class NetworkTests : IDisposable
	{
		/// <summary>
		/// The server for this test only; Dispose stops it, and the chat-disconnect test also stops
		/// it early to close the connection from the server side.
		/// </summary>
		private readonly GameServer.Server m_server;

		public NetworkTests()
		{
			TestWorld.Fresh("nettest");
			GameServer.Server.Quiet = true;
			m_server = new GameServer.Server(0, 0, null);
			m_server.Start();
			// After these calls the next Instance access builds new objects, so no session or
			// server choice from an earlier test carries over.
			Singleton<CorgiClient>.Destory();
			Singleton<CorgiUserInfo>.Destory();
			// This must come after the Destory calls; set earlier, the address would go to an
			// instance that is about to be discarded.
			Singleton<CorgiClient>.Instance.SetForceCurrServerAddress(m_server.BaseUrl);
		}

		public void Dispose()
		{
			m_server.Stop();
			EngineLoop.Quit();
			EngineLoop.Reset();
		}

		/// <summary>One request through the client: queued, sent by Tick, its reply processed.</summary>
		private static T Send<T>(T req) where T : CorgiRequest
		{
			// Tick is called once and synchronously, so Response is expected to hand back this
			// very request; Assert.Same fails if another queued request came back instead.
			Singleton<CorgiClient>.Instance.Request(req);
			Singleton<CorgiClient>.Instance.Tick();
			CorgiRequest done = Singleton<CorgiClient>.Instance.Response();
			Assert.Same(req, done);
			// Callbacks given to a request run from here, so flags they set can only be asserted
			// after Send returns.
			done.ProcessResponse();
			return req;
		}

		/// <summary>A new Hive account: sign-up, then sign-in, keeping the session as LoginPopup does.</summary>
		private void SignUpAndIn(string nickname, string vid)
		{
			bool signedUp = false;
			// The uid and vid built here must match the ones sign-in sends below; signedUp is set
			// only by the callback, so it proves the callback ran with an OK reply.
			Send(new UserSignupHive(nickname, "hive_" + nickname, "uid_" + vid, vid, true, req => signedUp = req.IsOk));
			Assert.True(signedUp);

			UserSigninHive signin = Send(new UserSigninHive("uid_" + vid, vid, "session", req => { }));
			Assert.True(signin.IsOk);
			// The userId and authToken from the reply go onto CorgiUserInfo, where later requests
			// take them; the signature test overwrites the token afterwards.
			Singleton<CorgiUserInfo>.Instance.userId = CorgiJson.ParseString(signin.Response["result"]["user"], "userId");
			Singleton<CorgiUserInfo>.Instance.authToken = CorgiJson.ParseString(signin.Response["result"], "authToken");
		}

		[Fact]
		public void SignedRequest_IsAcceptedByTheServer_AndItsReplyApplied()
		{
			SignUpAndIn("alice", "vid_alice");
			// The offset is set an hour off, so the range check below shows the reply reset it
			// rather than keeping an old value.
			CorgiTime.offsetTimestamp = -3600 * 1000;

			JSONObject gameData = new JSONObject();
			gameData.AddField("tutorialStep", 7);
			UserSaveGameData save = Send(new UserSaveGameData("alice", gameData, null));

			Assert.True(save.IsOk);
			// The server's record is looked up by the id stored at sign-in, which shows the save
			// reached the signed-in account.
			GameServer.User user = m_server.State.FindUser(Singleton<CorgiUserInfo>.Instance.userId);
			Assert.Equal(7, (int)user.GameData["tutorialStep"]);
			// Every reply sets the client's clock offset from status.timestamp.
			Assert.InRange(CorgiTime.offsetTimestamp, -5000, 5000);
		}

		[Fact]
		public void SignatureWithAnotherToken_IsRefused_AndTheCallbackNotCalled()
		{
			SignUpAndIn("bob", "vid_bob");
			// Any token other than the one the server issued makes the signature check fail with
			// CodeType.SignatureError.
			Singleton<CorgiUserInfo>.Instance.authToken = "not-the-token";

			bool called = false;
			UserSaveGameData req = Send(new UserSaveGameData("bob", new JSONObject(JSONObject.Type.OBJECT), r => called = true));

			Assert.False(req.IsOk);
			Assert.Equal(CodeType.SignatureError, req.ResultCode);
			Assert.False(called);
		}

		[Fact]
		public void TakenNickname_ReachesTheSignUpCallback_AsItsErrorCode()
		{
			SignUpAndIn("carol", "vid_carol");

			CorgiRequest answer = null;
			// Same nickname, other uid and vid; unlike the refused signature above, this error
			// still reaches the callback, which the assertions rely on.
			Send(new UserSignupHive("carol", "hive", "uid_x", "vid_other", true, req => answer = req));

			Assert.NotNull(answer);
			Assert.False(answer.IsOk);
			Assert.Equal(CodeType.CODE_TYPE_RC_ERROR_USER_ALREADY_EXISTS_USER_ID, answer.ResultCode);
		}

		[Fact]
		public void AuthenticatedRequestWithoutToken_EndsAsAnError_AndTheQueueGoesOn()
		{
			// No sign-in in this test, so CorgiUserInfo holds no token and the save fails.
			Assert.False(Send(new UserSaveGameData("dave", new JSONObject(JSONObject.Type.OBJECT), null)).IsOk);

			// The request after the failure still gets its answer, so the queue is not blocked;
			// isExists is false because dave was never created.
			UserCheckNickname next = Send(new UserCheckNickname("dave", r => { }));
			Assert.True(next.IsOk);
			Assert.False(next.isExists);
		}

		[Fact]
		public void UnreachableServer_EndsAsAnError_WithoutStoppingTheQueue()
		{
			// An address that is not a URL makes the send fail, yet Response still returns the
			// request, ending it as an error.
			Singleton<CorgiClient>.Instance.SetForceCurrServerAddress("not a url");
			CorgiRequest failed = Send(new UserCheckNickname("erin", null));
			Assert.False(failed.IsOk);

			Singleton<CorgiClient>.Instance.SetForceCurrServerAddress(m_server.BaseUrl);
			Assert.True(Send(new UserCheckNickname("erin", r => { })).IsOk);
		}

		/// <summary>
		/// A data request (the one whose reply is read by CorgiAsyncWebRequest) sent to a server of one reply, on a free
		/// port, that answer writes.
		/// </summary>
		private static DataGetEncrypted DataReply(Action<System.Net.HttpListenerResponse> answer)
		{
			// Port 0 lets the OS pick a free port; the probe is stopped at once so the
			// HttpListener can bind that same port.
			System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			probe.Start();
			string url = "http://127.0.0.1:" + ((System.Net.IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			using (System.Net.HttpListener dataServer = new System.Net.HttpListener())
			{
				dataServer.Prefixes.Add(url);
				dataServer.Start();
				// GetContext blocks until the request arrives, so the reply is served on a worker
				// while this thread sends.
				System.Threading.Tasks.Task.Run(() =>
				{
					System.Net.HttpListenerContext ctx = dataServer.GetContext();
					answer(ctx.Response);
					ctx.Response.Close();
				});
				// Left pointing here after the test; the next test's constructor sets its own
				// server's address again.
				Singleton<CorgiClient>.Instance.SetForceCurrServerAddress(url);

				// Returned inside the using block, so the listener is still up until the reply has
				// been processed.
				return Send(new DataGetEncrypted("x", r => { }));
			}
		}

		/// <summary>A reply sent in chunks carries no Content-Length.</summary>
		private static void Gzipped(System.Net.HttpListenerResponse response, string body)
		{
			response.SendChunked = true;
			// Disposing the GZipStream writes the gzip footer, which has to happen before
			// DataReply closes the response.
			using (System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(response.OutputStream, System.IO.Compression.CompressionMode.Compress))
			{
				byte[] bytes = System.Text.Encoding.UTF8.GetBytes(body);
				gzip.Write(bytes, 0, bytes.Length);
			}
		}

		[Fact]
		public void GzippedDataReplyWithoutLength_IsUnzipped_AndApplied()
		{
			DataGetEncrypted req = DataReply(r => Gzipped(r, "{\"result\":{\"name\":\"x\"},\"status\":{\"code\":\"ok\",\"msg\":\"\",\"timestamp\":0}}"));

			Assert.True(req.IsOk);
			Assert.Equal("x", CorgiJson.ParseString(req.Response["result"], "name"));
		}

		[Fact]
		public void GzippedDataReply_KeepsACharacterThatEndsOneReadAndStartsTheNext()
		{
			// The unzipped text is read 4096 bytes at a time: byte 4096 is the middle of a two-byte é.
			string name = new string('é', 3000);
			// The name follows 19 ASCII bytes, so each é starts at an odd offset; bytes 4095 and
			// 4096, counting from 0, form one é, and the first 4096-byte read ends between them.
			DataGetEncrypted req = DataReply(r => Gzipped(r, "{\"result\":{\"name\":\"" + name + "\"},\"status\":{\"code\":\"ok\",\"msg\":\"\",\"timestamp\":0}}"));

			Assert.Equal(name, CorgiJson.ParseString(req.Response["result"], "name"));
		}

		[Fact]
		public void DataReplyWithAnErrorStatus_EndsAsAnError()
		{
			// Sent on a worker, so that a request that never comes back fails the test instead of holding it.
			System.Threading.Tasks.Task<DataGetEncrypted> sent = System.Threading.Tasks.Task.Run(() => DataReply(r => r.StatusCode = 500));

			// Ten seconds; a false result means the request hung and the test fails instead of
			// blocking.
			Assert.True(sent.Wait(10000));
			Assert.False(sent.Result.IsOk);
		}

		[Fact]
		public void EmptyDataReply_EndsAsAnError()
		{
			// Status 200 with a zero-length body.
			Assert.False(DataReply(r => r.ContentLength64 = 0).IsOk);
		}

		[Fact]
		public void ChatLine_GoesOutAndComesBack()
		{
			CorgiSocketClient client = new CorgiSocketClient();
			JSONObject chatList = null, chat = null;
			CorgiSocketClient.CB_RECV_CHATLIST onList = j => chatList = j;
			CorgiSocketClient.CB_RECV_CHAT onChat = j => chat = j;
			// These events are static, so the handlers are removed in finally to keep them from
			// firing in later tests.
			CorgiSocketClient.RECV_CHATLIST += onList;
			CorgiSocketClient.RECV_CHAT += onChat;
			try
			{
				client.Connect("127.0.0.1", m_server.ChatPort);
				Pump(client, () => client.IsConnected);
				client.Send(new PacketJoinChat("u1", "alice", "guild1", "MASTER", string.Empty));
				Pump(client, () => chatList != null);
				client.Send(new PacketSendChat("hello guild"));
				Pump(client, () => chat != null);

				// The message comes back base64-encoded and is decoded before comparing.
				Assert.Equal("hello guild", Crypt.DecodeBase64(CorgiJson.ParseString(chat, "message")));
				Assert.Equal("alice", CorgiJson.ParseString(chat, "nickname"));
			}
			finally
			{
				CorgiSocketClient.RECV_CHATLIST -= onList;
				CorgiSocketClient.RECV_CHAT -= onChat;
				client.Disconnect();
			}
		}

		[Fact]
		public void ChatServerClosingTheConnection_DisconnectsTheClient()
		{
			CorgiSocketClient client = new CorgiSocketClient();
			bool joined = false, disconnected = false;
			CorgiSocketClient.CB_RECV_CHATLIST onList = j => joined = true;
			CorgiSocketClient.CB_OnDisconnectCallback onDisconnect = () => disconnected = true;
			CorgiSocketClient.RECV_CHATLIST += onList;
			CorgiSocketClient.H_OnDisconnectCallback += onDisconnect;
			try
			{
				client.Connect("127.0.0.1", m_server.ChatPort);
				Pump(client, () => client.IsConnected);
				client.Send(new PacketJoinChat("u1", "alice", "guild1", "MASTER", string.Empty));
				Pump(client, () => joined);

				// Stopping the whole server closes the chat connection from the far end; the
				// client has to notice it during Update and raise the disconnect callback.
				m_server.Stop();
				Pump(client, () => !client.IsConnected && disconnected);
			}
			finally
			{
				CorgiSocketClient.RECV_CHATLIST -= onList;
				CorgiSocketClient.H_OnDisconnectCallback -= onDisconnect;
				client.Disconnect();
			}
		}

		private static void Pump(CorgiSocketClient client, Func<bool> done)
		{
			// 200 rounds of 10 ms give about two seconds; the assertion after the loop turns a
			// timeout into a failure.
			for (int i = 0; i < 200 && !done(); i++)
			{
				client.Update();
				System.Threading.Thread.Sleep(10);
			}
			Assert.True(done());
		}

		[Fact]
		public void ServerChoice_ComesFromConnectXml_AndIsRemembered()
		{
			// "N/A" is the name before any connect info has been loaded.
			Assert.Equal("N/A", Singleton<CorgiClient>.Instance.CurrServerName);

			// The connect info is fetched under CDN_ROOT, set here to this server with its
			// trailing slash trimmed.
			ResourceHelper.CDN_ROOT = m_server.BaseUrl.TrimEnd('/');
			RunCoroutine(Singleton<CorgiClient>.Instance.CrtLoadConnectInfo());
			Assert.Null(Singleton<CorgiClient>.Instance.strConnectInfoErr);

			Singleton<CorgiClient>.Instance.CurrServerIndex = 0;
			Assert.Equal(m_server.BaseUrl, Singleton<CorgiClient>.Instance.CurrServerAddress);

			// A new client instance still has index 0, so the choice is kept outside the instance.
			Singleton<CorgiClient>.Destory();
			Assert.Equal(0, Singleton<CorgiClient>.Instance.CurrServerIndex);
		}

		private static void RunCoroutine(System.Collections.IEnumerator routine)
		{
			// finished is set by Wrap only after the routine has run to its end; 500 steps with 5
			// ms sleeps allow about 2.5 seconds.
			bool finished = false;
			StaticCoroutine.DoCoroutine(Wrap(routine, () => finished = true));
			// WWW answers from the server's thread: frames with a little wall-clock time between.
			for (int i = 0; i < 500 && !finished; i++)
			{
				EngineLoop.Step();
				System.Threading.Thread.Sleep(5);
			}
			Assert.True(finished);
		}

		private static System.Collections.IEnumerator Wrap(System.Collections.IEnumerator routine, Action end)
		{
			// Yielding an IEnumerator makes the coroutine runner finish the nested routine before
			// going on.
			yield return routine;
			end();
		}

		[Fact]
		public void InAppPurchase_AnswersUnpaid_AndNoReceiptGoesToTheServer()
		{
			CommonModuleDelegate.Initialize();
			Singleton<CorgiUserInfo>.Instance.isHiveAuthGameServerLoginOk = true;
			CorgiHiveHelper helper = Singleton<CorgiHiveHelper>.Instance;

			// The purchase answers unpaid, so the helper must end with no purchase in progress and
			// an empty receipt.
			helper.InAppPuarchase(helper.GetInAppItemId(2));

			Assert.False(helper._isProcessingInAppPurchase);
			Assert.Equal(string.Empty, helper._processingInAppReceipt);
		}

		[Fact]
		public void CouponFromDeepLink_IsRedeemedOnce()
		{
			// The coupon service address is read from this environment variable, set here to this
			// server.
			Environment.SetEnvironmentVariable("CORGI_COUPON_URL", m_server.BaseUrl.TrimEnd('/'));
			m_server.State.AddCoupon("AB12CD gold 10");
			CommonModuleDelegate.isLogined = true;
			// The chained assignment gives the server's user and the delegate the same vid, so the
			// redemption is credited to cora.
			CommonModuleDelegate.vid = m_server.NewUser("cora").Vid = "vid_coupon";
			GameObject go = new GameObject("DeepLink", typeof(DeepLink));

			// The link carries "AB-12-CD" while the coupon was stored as AB12CD, so it has to
			// match without the dashes; the first redemption answers 100, the repeat 202.
			go.SendMessage("OnCallbackDeepLink", "AB-12-CD");
			RunCoroutine(DeepLink.instance.CrtExcuteDeepLink("{}"));
			Assert.Equal(100, DeepLink.instance.code);

			go.SendMessage("OnCallbackDeepLink", "AB-12-CD");
			RunCoroutine(DeepLink.instance.CrtExcuteDeepLink("{}"));
			Assert.Equal(202, DeepLink.instance.code);
		}

		[Fact]
		public void BackKey_ClosesTheTopPopup()
		{
			// A scene with the global UI (its loading door open) and a dialog.
			EngineLoop.RegisterScene("backkey", () =>
			{
				new GameObject("GlobalUI", typeof(Corgi.UI.GlobalUI));
				new GameObject("popup", typeof(UIPanel), typeof(Corgi.UI.FPRewardDialog));
			});
			EngineLoop.LoadFirstScene("backkey");
			// Popups opened by earlier scenes are forgotten, as a scene load does (GameSceneLoader).
			Corgi.UI.PopupBase.ClearOpenedPopupBase();
			Corgi.UI.FPRewardDialog popup = UnityEngine.Object.FindObjectOfType<Corgi.UI.FPRewardDialog>();
			popup.Open();
			Assert.True(popup.IsOpen);
			// InputEventManager is not a component, so its Update is called by hand once the frame
			// has seen the key press.
			InputEventManager input = new InputEventManager();
			EngineLoop.RunFrames(20);

			EngineLoop.PressKey(KeyCode.Escape);
			EngineLoop.Step();
			input.Update();
			EngineLoop.RunFrames(30);

			Assert.False(popup.IsOpen);
		}

		[Theory]
		[InlineData("1.0.0.5", "1.1.0", CorgiVersion.eVersionType.E_RELEASE)]
		[InlineData("1.1.0.1", "1.1.0", CorgiVersion.eVersionType.E_QA)]
		public void BuildNewerThanTheRelease_IsQa_AndOlderIsRelease(string build, string release, CorgiVersion.eVersionType expected)
		{
			Directory.CreateDirectory(Application.dataPath + "/Resources");
			File.WriteAllText(Application.dataPath + "/Resources/build_version.txt", build);
			m_server.ReleaseVersion = release;
			ResourceHelper.CDN_ROOT = m_server.BaseUrl.TrimEnd('/');
			// Rereads the build file just written, so each case sees its own build string.
			CorgiVersion.LoadBuildVersion(true);

			RunCoroutine(CorgiVersion.CrtLoadVersionInfo());

			Assert.Null(CorgiVersion.strErr);
			Assert.Equal(expected, CorgiVersion.GetVersionType());
		}
	}
}
