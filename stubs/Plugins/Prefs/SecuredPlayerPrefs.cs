// Stand-in for the SecuredPlayerPrefs helper: keys and values stored AES-encrypted (key from the secret key) and Base64 in PlayerPrefs.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class SecuredPlayerPrefs
{
	static byte[] key;
	static byte[] iv;

	public static void SetSecretKey(string secretKey)
	{
		byte[] secret = Encoding.UTF8.GetBytes(secretKey ?? "");
		key = SHA256.HashData(secret);
		iv = MD5.HashData(secret);
	}

	public static int GetInt(string key, int defaultValue)
	{
		int value;
		string text = Read(key);
		if (text != null && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
			return value;
		return defaultValue;
	}

	public static void SetInt(string key, int value)
	{
		Write(key, value.ToString(CultureInfo.InvariantCulture));
	}

	public static string GetString(string key, string defaultValue)
	{
		return Read(key) ?? defaultValue;
	}

	public static void SetString(string key, string value)
	{
		Write(key, value ?? "");
	}

	public static void DeleteAll()
	{
		PlayerPrefs.DeleteAll();
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}

	static string Read(string name)
	{
		string stored = Encrypt(name);
		if (!PlayerPrefs.HasKey(stored))
			return null;
		try
		{
			return Decrypt(PlayerPrefs.GetString(stored));
		}
		catch (Exception)
		{
			// Not written with this secret key.
			return null;
		}
	}

	static void Write(string name, string value)
	{
		PlayerPrefs.SetString(Encrypt(name), Encrypt(value));
	}

	// The same text always encrypts the same way, so an encrypted key finds its entry again.
	static string Encrypt(string text)
	{
		using (Aes aes = Cipher())
			return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(text), iv));
	}

	static string Decrypt(string text)
	{
		using (Aes aes = Cipher())
			return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(text), iv));
	}

	static Aes Cipher()
	{
		if (key == null)
			SetSecretKey("");
		Aes aes = Aes.Create();
		aes.Key = key;
		return aes;
	}
}
