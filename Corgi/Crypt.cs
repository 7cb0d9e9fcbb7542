using System;
using System.Text;
using System.Security.Cryptography;

public static class Crypt 
{ 
	///<summary>
	/// Encode string to MD5
	///</summary>
	public static string EncodeMd5(string str)
	{
		//encode to bytes
		UTF8Encoding ue = new UTF8Encoding();
		byte[] bytes = ue.GetBytes(str);
		
		//compute md5 value
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] hashbytes = md5.ComputeHash(bytes);
		
		//encode to string
		string encodeString = string.Empty;
		// Each byte becomes two lowercase hex digits, so 0x0A gives "0a" and a 16-byte hash gives
		// 32 characters.
		for(int i=0; i<hashbytes.Length; ++i)
		{
			encodeString += Convert.ToString(hashbytes[i], 16).PadLeft(2, '0');
		}
		
		return encodeString.PadLeft(32, '0').ToLower();
	}
	
	///<summary>
	///to base64
	///</summary>
	public static string EncodeBase64(string src)
	{
		byte[] data = System.Text.Encoding.UTF8.GetBytes(src);
		return Convert.ToBase64String(data);
	}
	
	///<summary>
	///from bas64
	///</summary>
	public static string DecodeBase64(string src)
	{
		// Throws FormatException when src is not valid Base64.
		byte[] data = Convert.FromBase64String(src);
		return System.Text.Encoding.UTF8.GetString(data);
	}	
}
