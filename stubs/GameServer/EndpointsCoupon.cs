// Stand-in for the coupon web service that a coupon deep link posts to (form fields lang, coupon,
// platform, k = Hive vid, appid, did, etc = the game server as JSON). Answers {"code":..,"msg":..}:
// 100 redeemed, 200 no such coupon, 202 already redeemed by this account. The coupons issued are
// those of data/coupons.txt beside the data set (one a line), and those a test adds.
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using System.Web;

namespace GameServer
{
	public partial class State
	{
		/// <summary>Coupon codes this service knows; each vid can redeem a code once.</summary>
		public readonly HashSet<string> Coupons = new HashSet<string>();
		public readonly HashSet<string> RedeemedCoupons = new HashSet<string>();
	}

	public partial class Server
	{
		private void RegisterCouponEndpoints()
		{
			string issued = DataDir == null ? null : Path.Combine(Path.GetDirectoryName(Path.GetFullPath(DataDir).TrimEnd(Path.DirectorySeparatorChar)), "coupons.txt");
			if (issued != null && System.IO.File.Exists(issued))
				foreach (string line in System.IO.File.ReadAllLines(issued))
					if (line.Trim().Length > 0)
						State.Coupons.Add(line.Trim());
			File("ci/coupon_page/version2/submit", call =>
			{
				var form = HttpUtility.ParseQueryString(call.RawBody ?? "");
				string coupon = form["coupon"] ?? "";
				string vid = form["k"] ?? "";
				int code;
				if (!State.Coupons.Contains(coupon)) code = 200;
				else if (!State.RedeemedCoupons.Add(vid + "/" + coupon)) code = 202;
				else code = 100;
				return FileReply.Text(Json(new JsonObject { ["code"] = code.ToString(), ["msg"] = code == 100 ? "ok" : "fail" }), "application/json; charset=utf-8");
			});
		}
	}
}
