using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES-128-CBC with PKCS7 padding over UTF-8 text, as Base64. Encrypt/Decrypt use the project's
/// key (nick names and photo URLs to and from the game server). EncryptV2 keys the cipher with a
/// caller's key (the device ID for the web membership server) and gives URL-safe Base64, since
/// some callers put it into a URL unescaped.
/// </summary>
public class BRANELORCryptography
{
	static readonly byte[] kKey = Encoding.ASCII.GetBytes("dRx!cRyPt0kEy#16");
	static readonly byte[] kIV = Encoding.ASCII.GetBytes("dRx!cRyPt0iV#016");

	public static string Encrypt(string plain)
	{
		if (string.IsNullOrEmpty(plain)) return string.Empty;
		return Convert.ToBase64String(encrypt(Encoding.UTF8.GetBytes(plain), kKey, kIV));
	}

	public static string Decrypt(string encrypted)
	{
		if (string.IsNullOrEmpty(encrypted)) return string.Empty;
		return Encoding.UTF8.GetString(decrypt(Convert.FromBase64String(encrypted), kKey, kIV));
	}

	// key and IV are the first and last 16 bytes of SHA-256(key).
	public static string EncryptV2(string key, string plain)
	{
		byte[] hash;
		using (SHA256 sha = SHA256.Create()) {
			hash = sha.ComputeHash(Encoding.UTF8.GetBytes(key != null ? key : string.Empty));
		}
		byte[] k = new byte[16];
		byte[] iv = new byte[16];
		Array.Copy(hash, 0, k, 0, 16);
		Array.Copy(hash, 16, iv, 0, 16);

		byte[] data = encrypt(Encoding.UTF8.GetBytes(plain != null ? plain : string.Empty), k, iv);
		return Convert.ToBase64String(data).Replace('+', '-').Replace('/', '_');
	}

	static byte[] encrypt(byte[] data, byte[] key, byte[] iv)
	{
		using (Aes aes = newCipher(key, iv))
		using (ICryptoTransform t = aes.CreateEncryptor()) {
			return t.TransformFinalBlock(data, 0, data.Length);
		}
	}

	static byte[] decrypt(byte[] data, byte[] key, byte[] iv)
	{
		using (Aes aes = newCipher(key, iv))
		using (ICryptoTransform t = aes.CreateDecryptor()) {
			return t.TransformFinalBlock(data, 0, data.Length);
		}
	}

	static Aes newCipher(byte[] key, byte[] iv)
	{
		Aes aes = Aes.Create();
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		aes.Key = key;
		aes.IV = iv;
		return aes;
	}
}
