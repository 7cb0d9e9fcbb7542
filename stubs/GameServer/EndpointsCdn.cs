// Stand-in for the game's server: the country lookup (CDS) and the CDN's launcher files. All
// addresses they hand out are this server's own.
using System.Security;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>The build version the CDN's version.xml names as released (and minimum).</summary>
		public string ReleaseVersion = "1.0.0";

		private void RegisterCdnEndpoints()
		{
			// GET mcc/mcc_check_v2.php?searchgid=..&searchmcc=..&searchlge=.. : where the game
			// server (cloud_url) and the CDN (cdn_url) are for this country.
			File("mcc/mcc_check_v2.php", call => FileReply.Text(
				"<mcc><result_value>1</result_value><result_msg>OK</result_msg>" +
				"<cloud_url>" + BaseUrl + "</cloud_url>" +
				"<cdn_url>" + BaseUrl.TrimEnd('/') + "</cdn_url>" +
				"<conn_ip>127.0.0.1</conn_ip>" +
				"<language>" + SecurityElement.Escape(call.Query["searchlge"] ?? "") + "</language></mcc>"));

			// The launcher's version check: release, minimum and review versions, store URL.
			File("root/version/version.xml", call => FileReply.Text(
				"<root><x android=\"" + ReleaseVersion + "\" min=\"" + ReleaseVersion + "\" review=\"0.0.0\" donwload=\"" + BaseUrl + "download\"/></root>"));

			// The resource patch lists (<root folder>/patch/<os>/ and <root folder>/local/<lang>/<os>/):
			// this CDN holds no patches.
			File(path => path.EndsWith("/patch_list.xml"), call => FileReply.Text("<root></root>"));

			// The server list, one per version type: this server, twice under two names (the
			// options' server list has another entry to choose).
			foreach (string name in new[] { "connect", "connect_qa", "connect_dev", "connect_review" })
			{
				File("root/connect/" + name + ".xml", call => FileReply.Text(
					"<root><server url=\"" + BaseUrl + "\" name_ko=\"LOCAL\" name_en=\"LOCAL\"/>" +
					"<server url=\"" + BaseUrl + "\" name_ko=\"LOCAL2\" name_en=\"LOCAL2\"/></root>"));
			}
		}
	}
}
