/// <summary>
/// Checks an RSA SHA-256 signature over a UTF-8 string against a built-in public key; signatures
/// travel as Base64 with trailing padding removed, which ToBase64 strips and FromBase64 restores
/// before decoding.
/// </summary>
internal static class LicenseSignature
{
	private static System.Security.Cryptography.RSAParameters PublicKey => new System.Security.Cryptography.RSAParameters
	{
		Modulus = FromBase64(""),
		Exponent = FromBase64("AQAB")
	};

	public static bool Verify(string data, string signature)
	{
		using System.Security.Cryptography.RSACryptoServiceProvider rSACryptoServiceProvider = new System.Security.Cryptography.RSACryptoServiceProvider();
		rSACryptoServiceProvider.ImportParameters(PublicKey);
		return rSACryptoServiceProvider.VerifyData(System.Text.Encoding.UTF8.GetBytes(data), "SHA256", FromBase64(signature));
	}

	public static string ToBase64(byte[] bytes) => System.Convert.ToBase64String(bytes).TrimEnd('=');

	public static byte[] FromBase64(string text)
	{
		// Null or empty text yields an empty array instead of throwing.
		if (string.IsNullOrEmpty(text))
		{
			return new byte[0];
		}
		if (text.Length % 4 != 0)
		{
			// Pads to a multiple of four, e.g. a 6-character string gains 2 '='.
			int num = 4 - text.Length % 4;
			text += new string('=', num);
		}
		return System.Convert.FromBase64String(text);
	}
}
