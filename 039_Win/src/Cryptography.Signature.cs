/*
 * Verifies RSA signatures (SHA-256, PKCS#1 padding) over UTF-8 text against a built-in public key,
 * and converts between byte arrays and unpadded Base64 text. The key's modulus and exponent are
 * stored as unpadded Base64 and go through DecodeBase64Url, the same decoder that VerifySignature
 * applies to incoming signatures.
 */
using System;
using System.Security.Cryptography;
using System.Text;

internal static class LicenseCrypto
{
	private static RSAParameters PublicKey
	{
		get
		{
			{
				var modulus = new[] { "" }[0];
				var exponent = new[] { "AQAB" }[0];
				return new RSAParameters
				{
					Modulus = DecodeBase64Url(modulus),
					Exponent = DecodeBase64Url(exponent)
				};
			}
		}
	}

	public static bool VerifySignature(string input, string signature) // To check the validity of signature.
	{
		using (var rsa = RSA.Create())
		{
			// The key is rebuilt from PublicKey on every call, and the RSA instance is disposed
			// after a single verification.
			rsa.ImportParameters(PublicKey);
			var inputBytes = Encoding.UTF8.GetBytes(input);
			var signatureBytes = LicenseCrypto.DecodeBase64Url(signature);
			return rsa.VerifyData(inputBytes, signatureBytes, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
		}
	}

	// To encode and decode between Bytebuffer and TEXT.
	public static string EncodeBase64Url(byte[] bytes)
	{
		// Only the '=' padding is stripped; '+' and '/' are kept, so the output is standard Base64
		// without padding, which DecodeBase64Url restores.
		return Convert.ToBase64String(bytes).TrimEnd(new[] { '=' });
	}

	public static byte[] DecodeBase64Url(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return new byte[] { };
		}

		if (text.Length % 4 != 0) // To cope with missing '=' 
		{
			// Example: a 6-character input has 6 % 4 = 2, so 4 - 2 = 2 '=' characters are appended
			// before decoding.
			var padding = 4 - text.Length % 4;
			text = text + new string('=', padding);
		}

		return Convert.FromBase64String(text);
	}
}
