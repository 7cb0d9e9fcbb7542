// Stand-in for the sign-in, in-app, push, promotion and tracker SDK (namespace VelraRia); Api and the result delegates
// are the project's own VelraRia/CallSnsModule.cs. No store, no web screens: calls answer at once through
// the delegate that Social.SetCommonResultDelegate registered (or the handler passed), as the callers handle it.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace VelraRia
{
	/// <summary>Arguments and results: named values (strings, bools, numbers, lists, nested parameters).</summary>
	public class Parameter : Dictionary<string, object>
	{
		public Parameter() { }
		public Parameter(IDictionary<string, object> values) : base(values) { }
	}

	/// <summary>Why a call failed.</summary>
	public class Error
	{
		public int code;
		public string message;

		public Error(int code, string message)
		{
			this.code = code;
			this.message = message;
		}

		public override string ToString() { return "(" + code + ") " + message; }
	}

	/// <summary>Error codes.</summary>
	public enum ApiError
	{
		Canceled = -3,
	}

	/// <summary>The SDK's shared state: the common result delegate, the device and the accounts made for this run.</summary>
	internal static class HiveState
	{
		internal static ResultDelegate resultDelegate;
		internal static bool initialized;
		internal static string appId;

		// One device id and one id pair per kind of account, made once per run, so signing in again in the same run
		// gives the same account and another run gives another.
		internal static readonly string did = NewId();
		internal static string guestVid, guestUid, accountVid, accountUid;

		// "guest" or "platform" while signed in, else null.
		internal static string signedInType;
		internal static string sessionToken;

		internal static string NewId()
		{
			byte[] bytes = new byte[6];
			RandomNumberGenerator.Fill(bytes);
			long v = 0;
			foreach (byte b in bytes)
				v = (v << 8) | b;
			return (100000000000L + v % 900000000000L).ToString();
		}

		internal static string NewToken()
		{
			byte[] bytes = new byte[16];
			RandomNumberGenerator.Fill(bytes);
			return Convert.ToHexString(bytes).ToLowerInvariant();
		}

		internal static void Log(string text) { UnityEngine.Debug.Log("[VelraRia stand-in] " + text); }

		/// <summary>Answers through the common result delegate.</summary>
		internal static void Answer(Api api, Parameter arg, Error error)
		{
			ResultDelegate d = resultDelegate;
			if (d != null)
				d(api, arg, error);
		}

		internal static string Text(Parameter p, string key)
		{
			object v;
			return p != null && p.TryGetValue(key, out v) && v != null ? v.ToString() : null;
		}
	}

	/// <summary>Start-up and the SDK's own screens (terms).</summary>
	public static class Social
	{
		public static void SetCommonResultDelegate(ResultDelegate resultDelegate)
		{
			HiveState.resultDelegate = resultDelegate;
		}

		/// <summary>Starts the SDK; answers Social_Initialize with isAuthorized, did and, while signed in, autoLoginType.</summary>
		public static bool Initialize(Parameter param, out Error error)
		{
			error = null;
			HiveState.initialized = true;
			HiveState.appId = HiveState.Text(param, "appId");
			HiveState.Log("Social.Initialize appId=" + HiveState.Text(param, "appId"));
			Parameter arg = new Parameter();
			arg["isAuthorized"] = HiveState.signedInType == "platform";
			arg["did"] = HiveState.did;
			if (HiveState.signedInType != null)
				arg["autoLoginType"] = HiveState.signedInType;
			HiveState.Answer(Api.Social_Initialize, arg, null);
			return true;
		}

		/// <summary>No web screens here: logs the request and answers that the screen closed.</summary>
		public static bool Show(Parameter param, out Error error)
		{
			error = null;
			HiveState.Log("Social.Show type=" + HiveState.Text(param, "type") + " (closed at once)");
			HiveState.Answer(Api.Social_Show, new Parameter(), null);
			return true;
		}
	}

	/// <summary>Accounts: sign-in (platform account or guest), sign-out, the user's profile, the SDK's screens.</summary>
	public static class Sns
	{
		/// <summary>
		/// Null or no type signs in with the platform account, {type:"guest"} as guest; answers Sns_Login with vid, uid,
		/// sessionToken and the type signed in with ("guest" or "platform").
		/// </summary>
		public static bool Login(Parameter param, out Error error)
		{
			error = null;
			if (!HiveState.initialized)
			{
				error = new Error(-1, "not initialized");
				return false;
			}
			string type = HiveState.Text(param, "type");
			Parameter arg = new Parameter();
			if (type == "guest")
			{
				if (HiveState.guestVid == null)
				{
					HiveState.guestVid = HiveState.NewId();
					HiveState.guestUid = HiveState.NewId();
				}
				arg["type"] = "guest";
				arg["vid"] = HiveState.guestVid;
				arg["uid"] = HiveState.guestUid;
				HiveState.signedInType = "guest";
			}
			else if (type == null)
			{
				if (HiveState.accountVid == null)
				{
					HiveState.accountVid = HiveState.NewId();
					HiveState.accountUid = HiveState.NewId();
				}
				arg["type"] = "platform";
				arg["vid"] = HiveState.accountVid;
				arg["uid"] = HiveState.accountUid;
				HiveState.signedInType = "platform";
			}
			else
			{
				// Choosing between two accounts ("select") needs two accounts on one device, which this stand-in never has.
				error = new Error(-2, "login type not supported: " + type);
				return false;
			}
			HiveState.sessionToken = HiveState.NewToken();
			arg["sessionToken"] = HiveState.sessionToken;
			HiveState.Log("Sns.Login " + HiveState.signedInType + " vid=" + arg["vid"]);
			HiveState.Answer(Api.Sns_Login, arg, null);
			return true;
		}

		public static bool Logout(Parameter param, out Error error)
		{
			error = null;
			HiveState.signedInType = null;
			HiveState.sessionToken = null;
			HiveState.Log("Sns.Logout");
			HiveState.Answer(Api.Sns_Logout, new Parameter(), null);
			return true;
		}

		/// <summary>The signed-in user's profile: {list:[{vid, nickName}]}.</summary>
		public static bool User(Parameter param, out Error error, CompletionHandler handler)
		{
			error = null;
			if (HiveState.signedInType == null)
			{
				error = new Error(-1, "not signed in");
				return false;
			}
			string vid = HiveState.Text(param, "vid");
			if (string.IsNullOrEmpty(vid))
				vid = HiveState.signedInType == "guest" ? HiveState.guestVid : HiveState.accountVid;
			Parameter arg = new Parameter();
			arg["list"] = new List<object> { new Dictionary<string, object> { { "vid", vid }, { "nickName", "user" + vid } } };
			if (handler != null)
				handler(arg, null);
			return true;
		}

		/// <summary>No web screens here: logs the request and answers that the screen closed.</summary>
		public static bool Show(Parameter param, out Error error)
		{
			error = null;
			HiveState.Log("Sns.Show type=" + HiveState.Text(param, "type") + " (closed at once)");
			HiveState.Answer(Api.Sns_Show, new Parameter(), null);
			return true;
		}
	}

	/// <summary>Local alerts: registered alerts are kept by id; nothing is shown.</summary>
	public static class Push
	{
		static readonly Dictionary<string, Parameter> registered = new Dictionary<string, Parameter>();
		static readonly Parameter settings = new Parameter();

		public static bool Register(Parameter param, out Error error)
		{
			error = null;
			string id = HiveState.Text(param, "pushId");
			if (id == null)
			{
				error = new Error(-1, "pushId missing");
				return false;
			}
			registered[id] = new Parameter(param);
			return true;
		}

		public static bool Unregister(Parameter param, out Error error)
		{
			error = null;
			string id = HiveState.Text(param, "pushId");
			if (id == null)
			{
				error = new Error(-1, "pushId missing");
				return false;
			}
			registered.Remove(id);
			return true;
		}

		/// <summary>Stores the given switches, logs them all and answers Push_Description with them all.</summary>
		public static bool Description(Parameter param, out Error error)
		{
			error = null;
			if (param != null)
				foreach (KeyValuePair<string, object> kv in param)
					settings[kv.Key] = kv.Value;
			HiveState.Log("push settings: " + string.Join(", ", new List<string>(settings.Keys).ConvertAll(k => k + " " + settings[k])));
			HiveState.Answer(Api.Push_Description, new Parameter(settings), null);
			return true;
		}
	}

	/// <summary>Promotion screens (notice, banners, offerwall, web views): none here; each is logged and closes at once.</summary>
	public static class Promotion
	{
		public static bool Show(Parameter param, out Error error)
		{
			error = null;
			HiveState.Log("Promotion.Show type=" + HiveState.Text(param, "type") + " (closed at once)");
			// An empty result is a closed screen.
			HiveState.Answer(Api.Promotion_Show, new Parameter(), null);
			return true;
		}
	}

	/// <summary>In-app purchases. There is no store here: a purchase answers unpaid unless a test sets TestPurchaseResult.</summary>
	public static class Inapp
	{
		/// <summary>
		/// Stand-in hook for tests only: the result the next purchases answer with (the "pid" of the request is added).
		/// Null, the default, answers every purchase unpaid: a cancel error with no receipt.
		/// </summary>
		public static Parameter TestPurchaseResult;

		public static bool Purchase(Parameter param, out Error error)
		{
			error = null;
			string pid = HiveState.Text(param, "pid");
			if (TestPurchaseResult == null)
			{
				HiveState.Log("Inapp.Purchase " + pid + ": not paid");
				HiveState.Answer(Api.Inapp_Purchase, new Parameter(), new Error((int)ApiError.Canceled, "purchase not made"));
				return true;
			}
			Parameter arg = new Parameter(TestPurchaseResult);
			arg["pid"] = pid;
			HiveState.Answer(Api.Inapp_Purchase, arg, null);
			return true;
		}

		/// <summary>No purchase waits for restoring: answers an empty result.</summary>
		public static bool Restore(Parameter param, out Error error)
		{
			error = null;
			HiveState.Answer(Api.Inapp_Restore, new Parameter(), null);
			return true;
		}

		public static bool Finish(Parameter param, out Error error)
		{
			error = null;
			HiveState.Answer(Api.Inapp_Finish, new Parameter(), null);
			return true;
		}
	}

	/// <summary>Analytics trackers: switches and sent events are kept, nothing leaves the machine.</summary>
	public static class Tracker
	{
		static readonly Dictionary<string, bool> enabled = new Dictionary<string, bool>();
		static readonly List<string> sentEvents = new List<string>();

		public static bool SetEnable(Parameter param, out Error error)
		{
			error = null;
			if (param != null)
				foreach (KeyValuePair<string, object> kv in param)
					enabled[kv.Key] = kv.Value is bool && (bool)kv.Value;
			return true;
		}

		public static bool SendEvent(Parameter param, out Error error)
		{
			error = null;
			string name = HiveState.Text(param, "event");
			if (name == null)
			{
				error = new Error(-1, "event missing");
				return false;
			}
			sentEvents.Add(name);
			HiveState.Log("Tracker.SendEvent " + name);
			return true;
		}
	}

	/// <summary>Tracker settings.</summary>
	public static class VelraRiaTrackerSetting
	{
		public static bool IsDebugMode;
	}
}
