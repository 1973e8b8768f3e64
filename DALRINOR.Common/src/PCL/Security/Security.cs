using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DALRINOR.Common.PCL.Security
{
	/// <summary>
	/// Hashes (of file contents and of a user's password) and the reversible encryption of the
	/// passwords a program keeps in its settings, each under a key (such as the user name).
	/// </summary>
	public static class Security
	{
		private static readonly byte[] Salt = Encoding.UTF8.GetBytes("DALRINOR.Common.PCL.Security");

		/// <summary>The SHA-256 hash of the bytes, as hexadecimal text.</summary>
		public static string CreateHashString(byte[] data)
		{
			using (var sha = SHA256.Create())
			{
				return ToHex(sha.ComputeHash(data));
			}
		}

		/// <summary>The hash of a user's password, salted with the user name (case does not matter in the name).</summary>
		public static string CreateHashString(string userName, string password) =>
			CreateHashString(Encoding.UTF8.GetBytes((userName ?? string.Empty).ToLowerInvariant() + "\0" + (password ?? string.Empty)));

		/// <summary>Encrypts the text under the key (AES, key derived from it); empty text stays empty.</summary>
		public static string ReversableEncrypt(string key, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return string.Empty;
			}

			using (var aes = CreateAes(key))
			using (var output = new MemoryStream())
			{
				output.Write(aes.IV, 0, aes.IV.Length);
				using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
				{
					var bytes = Encoding.UTF8.GetBytes(text);
					crypto.Write(bytes, 0, bytes.Length);
				}

				return Convert.ToBase64String(output.ToArray());
			}
		}

		/// <summary>The text that ReversableEncrypt gave under the same key; text that does not decrypt gives an empty string.</summary>
		public static string ReversableDecrypt(string key, string encrypted)
		{
			if (string.IsNullOrEmpty(encrypted))
			{
				return string.Empty;
			}

			try
			{
				var data = Convert.FromBase64String(encrypted);
				using (var aes = CreateAes(key))
				{
					var iv = new byte[aes.BlockSize / 8];
					Array.Copy(data, iv, iv.Length);
					aes.IV = iv;
					using (var decryptor = aes.CreateDecryptor())
					{
						var plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
						return Encoding.UTF8.GetString(plain);
					}
				}
			}
			catch (Exception ex) when (ex is FormatException || ex is CryptographicException || ex is ArgumentException)
			{
				return string.Empty;
			}
		}

		private static Aes CreateAes(string key)
		{
			var aes = Aes.Create();
			using (var derive = new Rfc2898DeriveBytes(key ?? string.Empty, Salt, 10000))
			{
				aes.Key = derive.GetBytes(32);
			}

			aes.GenerateIV();
			return aes;
		}

		private static string ToHex(byte[] bytes)
		{
			var text = new StringBuilder(bytes.Length * 2);
			foreach (var b in bytes)
			{
				text.Append(b.ToString("x2"));
			}

			return text.ToString();
		}
	}
}
