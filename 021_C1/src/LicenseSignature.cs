/*
 * Verifies RSA signatures over UTF-8 text using SHA-256 and PKCS#1 v1.5 padding, with a key built
 * from fixed Base64 strings. It also converts to and from Base64 without padding.
 */
using System;
using System.IO;

internal static class LicenseSignature
{
	private static System.Security.Cryptography.RSAParameters PublicKey
	{
		get
		{
			return new System.Security.Cryptography.RSAParameters
			{
				Modulus = FromBase64Url(""),
				Exponent = FromBase64Url("AQAB")
			};
		}
	}

	internal static bool VerifySignature(string data, string signature)
	{
		using (var rsa = System.Security.Cryptography.RSA.Create())
		{
			rsa.ImportParameters(PublicKey);
			return rsa.VerifyData(System.Text.Encoding.UTF8.GetBytes(data), FromBase64Url(signature), System.Security.Cryptography.HashAlgorithmName.SHA256, System.Security.Cryptography.RSASignaturePadding.Pkcs1);
		}
	}
	#region Base64url

	internal static string ToBase64Url(byte[] data)
	{
		var b64 = Convert.ToBase64String(data);
		// Only trailing padding is removed; the characters stay in the standard Base64 alphabet.
		return b64.TrimEnd(new[] { '=' });
	}
	internal static byte[] FromBase64Url(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return new byte[0];
		}
		// Restores the padding: a 10-character input gets 4 - 10 % 4 = 2 '=' signs.
		if (text.Length % 4 != 0)
		{
			int num = 4 - text.Length % 4;
			var s = new string('=', num);
			text += s;
		}
		return Convert.FromBase64String(text);
	}
	#endregion Base64url

}
