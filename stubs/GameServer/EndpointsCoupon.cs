// Stand-in for the coupon web service that a coupon deep link posts to (form fields lang, coupon,
// platform, k = Hive vid, appid, did, etc = the game server as JSON). Answers {"code":..,"msg":..}:
// 100 redeemed, 200 no such coupon, 201 no account of that vid on the server (the client's
// default text), 202 already redeemed by this account. The coupons issued are those of
// data/coupons.txt beside the data set, and those a test adds: a line each, the code and its
// reward's type and amount ("WELCOME001 gem 100", as admin/sendMail's attachType, attachValue).
// A redemption puts the reward as a mail from the system in the mailbox of the account of that
// vid on the server etc names (this server is the only one).
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using System.Web;

namespace GameServer
{
	public partial class State
	{
		/// <summary>Coupon codes this service knows, each with its reward (attachType, attachValue); each vid can redeem a code once.</summary>
		public readonly Dictionary<string, KeyValuePair<string, long>> Coupons = new Dictionary<string, KeyValuePair<string, long>>();
		public readonly HashSet<string> RedeemedCoupons = new HashSet<string>();

		/// <summary>Issues a coupon from a line of coupons.txt: the code, the reward's type and amount.</summary>
		public void AddCoupon(string line)
		{
			string[] parts = line.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
			Coupons[parts[0]] = new KeyValuePair<string, long>(parts[1], long.Parse(parts[2]));
		}
	}

	public partial class Server
	{
		private void RegisterCouponEndpoints()
		{
			string issued = DataDir == null ? null : Path.Combine(Path.GetDirectoryName(Path.GetFullPath(DataDir).TrimEnd(Path.DirectorySeparatorChar)), "coupons.txt");
			if (issued != null && System.IO.File.Exists(issued))
				foreach (string line in System.IO.File.ReadAllLines(issued))
					if (line.Trim().Length > 0)
						State.AddCoupon(line);
			File("ci/coupon_page/version2/submit", call =>
			{
				var form = HttpUtility.ParseQueryString(call.RawBody ?? "");
				string coupon = form["coupon"] ?? "";
				string vid = form["k"] ?? "";
				User user = State.FindByVid(vid);
				KeyValuePair<string, long> reward;
				int code;
				if (!State.Coupons.TryGetValue(coupon, out reward)) code = 200;
				else if (user == null) code = 201;
				else if (!State.RedeemedCoupons.Add(vid + "/" + coupon)) code = 202;
				else
				{
					SystemMail(user, "Coupon " + coupon, reward.Key, reward.Value);
					code = 100;
				}
				return FileReply.Text(Json(new JsonObject { ["code"] = code.ToString(), ["msg"] = code == 100 ? "ok" : "fail" }), "application/json; charset=utf-8");
			});
		}
	}
}
