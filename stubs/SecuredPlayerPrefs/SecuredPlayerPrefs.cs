// Stands in for the encrypted-preferences add-on: ints, floats and bools encrypted with a secret key over PlayerPrefs strings.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class SecuredPlayerPrefs
{
	static string secret = "";

	static SecuredPlayerPrefs() { Player.Resetting += delegate { secret = ""; }; }

	public static void SetSecretKey(string key) { secret = key ?? ""; }

	static byte[] Hash(string s) { return SHA256.HashData(Encoding.UTF8.GetBytes(s)); }

	// The stored name is the key hashed with the secret, so another secret finds nothing.
	static string Name(string key) { return Convert.ToBase64String(Hash("name|" + secret + "|" + key)); }

	static void Set(string key, string value)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = Hash("value|" + secret);
			byte[] enc = aes.EncryptCbc(Encoding.UTF8.GetBytes(key + "=" + value), aes.IV);
			PlayerPrefs.SetString(Name(key), Convert.ToBase64String(aes.IV) + ":" + Convert.ToBase64String(enc));
		}
	}

	static string Get(string key)
	{
		string name = Name(key);
		if (!PlayerPrefs.HasKey(name)) return null;
		try
		{
			string[] parts = PlayerPrefs.GetString(name).Split(':');
			using (Aes aes = Aes.Create())
			{
				aes.Key = Hash("value|" + secret);
				string plain = Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(parts[1]), Convert.FromBase64String(parts[0])));
				return plain.StartsWith(key + "=") ? plain.Substring(key.Length + 1) : null;
			}
		}
		catch (Exception) { return null; }
	}

	public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
	public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
	public static void SetBool(string key, bool value) { Set(key, value ? "1" : "0"); }

	public static int GetInt(string key, int defaultValue)
	{
		int v;
		return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
	}

	public static float GetFloat(string key, float defaultValue)
	{
		float v;
		return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
	}

	public static bool GetBool(string key, bool defaultValue)
	{
		string s = Get(key);
		return s == null ? defaultValue : s == "1";
	}

	public static void Save() { PlayerPrefs.Save(); }
}
