/*
 * Reads and writes a simple key:value;key:value text format and keeps the parsed pairs in a list
 * that is searched in order. Parse returns null for null input and an empty ConfigFileData for
 * blank input. LoadConfig and SaveConfig pass file text through CorgiFile, and ApplyNickName
 * builds per-player file names.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Corgi.UI
{
	public struct ConfigFileValue 
	{
		private string _configVar; // Key
		private string _configValue; // default
		
		public ConfigFileValue(string configVar, string configValue)
		{
			_configVar = configVar;
			_configValue = configValue;
		}
		public string Var
		{
			get { return _configVar; }
		}
		public string Value
		{
			get { return _configValue; }
		}
		public void Set(string configVar, string configValue)
		{
			_configVar = configVar;
			_configValue = configValue;
		}
	}
	public class ConfigFileData
	{
		private List<ConfigFileValue> configFileValueList = new List<ConfigFileValue>();

		public ConfigFileData()
		{
		}
		public void Add(string configVar, string configValue)
		{
			ConfigFileValue cfv = new ConfigFileValue(configVar,
			                                          configValue);
			configFileValueList.Add(cfv);
		}
		public string GetValue(string configVar)
		{
			// Linear search that returns the first match, so with duplicate keys the earliest one
			// wins. A missing key yields null.
			foreach (ConfigFileValue configFileValue
			         in configFileValueList) {
				if (configVar == configFileValue.Var) {
					return configFileValue.Value;
				}
			}
			return null;
		}
		public void Log()
		{
			int index = 0;
			foreach (ConfigFileValue configFileValue
			         in configFileValueList) {
				UnityEngine.Debug.LogWarning(index++ + " / " +
				                configFileValue.Var + " : " +
				                configFileValue.Value);
			}
		}
	}
	public class ConfigFileParser
	{

		public ConfigFileParser()
		{
		}
		
		public static ConfigFileData LoadConfig(string fileName)
		{
			string fileData = CorgiFile.ReadStringFromFile(fileName);

			return Parse(fileData);
		}
		public static ConfigFileData Parse(string configData)
		{
			if (configData == null)
			{ 
				return null;
			}
			ConfigFileData configFileData = new ConfigFileData();
			// Only the whole string is trimmed. Keys and values keep their own spaces, so a
			// section "a: b" stores " b".
			configData = configData.Trim(); // 공백 문자(" ","\f","\n","\r”,”\t","\v"등)를 제거
			if (!string.IsNullOrEmpty(configData))
			{
				string[] sections = configData.Split(';');
				foreach (string section in sections)
				{
					if (section == null)
					{
						continue;
					}
					string[] pairs = section.Split(':');

					// A section needs exactly one colon. An empty section after a trailing ';'
					// splits into one part and "a:b:c" into three, and both are dropped.
					if ((pairs == null) || (pairs.Length != 2))
					{ 
						continue;
					}
					configFileData.Add(pairs[0], pairs[1]);
				}
			}
			return configFileData;
		}

		public static void SaveConfig(string fileName, string fileData)
		{
			CorgiFile.WriteStringToFile(fileData, fileName);
		}

		public static bool HasNickName()
		{
			return !String.IsNullOrEmpty(Corgi.GameLogic.Player.Instance.Nickname);
		}

		public static string ApplyNickName(string fileName)
		{
			// Produces the player's Nickname, an underscore and fileName, so "cfg.txt" becomes
			// "<nickname>_cfg.txt".
			StringBuilder stringBuilder = new StringBuilder();
			
			stringBuilder.Append(Corgi.GameLogic.Player.Instance.Nickname);
			stringBuilder.Append("_");
			stringBuilder.Append(fileName);
			
			string output = stringBuilder.ToString();
			
			return output;
		}
	}
}
