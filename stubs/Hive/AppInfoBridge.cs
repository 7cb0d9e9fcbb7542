// Stand-in for the SDK's app-info bridge (AppInfoBridge): answers this machine's values, "" where it has none.
using System;
using System.Globalization;
using System.Net.NetworkInformation;
using VelraRia;

public class AppInfoBridge
{
	static CultureInfo Culture { get { return CultureInfo.CurrentUICulture; } }

	/// <summary>Two-letter language of this machine ("" for the invariant culture).</summary>
	public string getLanguage()
	{
		return Culture.Equals(CultureInfo.InvariantCulture) ? "" : Culture.TwoLetterISOLanguageName;
	}

	/// <summary>Two-letter region of this machine ("" when the culture names none).</summary>
	public string getCountry()
	{
		try
		{
			CultureInfo c = CultureInfo.CurrentCulture;
			return c.IsNeutralCulture || c.Equals(CultureInfo.InvariantCulture) ? "" : new RegionInfo(c.Name).TwoLetterISORegionName;
		}
		catch (ArgumentException)
		{
			return "";
		}
	}

	/// <summary>The app id the SDK was started with ("" before Social.Initialize).</summary>
	public string getAppId() { return HiveState.appId ?? ""; }

	/// <summary>The device id the SDK reports (the same did as Social.Initialize's answer).</summary>
	public string getDeviceId() { return HiveState.did; }

	public string getDeviceModel() { return Environment.MachineName; }

	/// <summary>The hardware address of the first network card that has one, else "".</summary>
	public string getMacAddress()
	{
		try
		{
			foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
			{
				if (ni.NetworkInterfaceType == NetworkInterfaceType.Loopback)
					continue;
				byte[] bytes = ni.GetPhysicalAddress().GetAddressBytes();
				if (bytes.Length == 0)
					continue;
				return string.Join(":", Array.ConvertAll(bytes, b => b.ToString("X2")));
			}
		}
		catch (NetworkInformationException)
		{
		}
		return "";
	}

	/// <summary>Not an Android device: "".</summary>
	public string getAndroidId() { return ""; }

	/// <summary>No SIM card: "".</summary>
	public string getMobileCountryCode() { return ""; }
}
