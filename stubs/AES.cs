/*
 * Stand-in for the outside cryptography helper Common.Cryptography.AES that the login and saved answers use.
 * AES-256 (CBC) of text under a password. The key comes from the password and salt through PBKDF2;
 * the random IV leads the cipher text, and the result is base64. Empty text stays empty.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Common.Cryptography
{
	public static class AES
	{
		private const string DEFAULT_SALT = "Common.Cryptography.AES";
		private const int ITERATIONS = 1000;

		public static string Encrypt(string plainText, string password, string salt = null, string hashAlgorithm = null)
		{
			if (string.IsNullOrEmpty(plainText))
			{
				return string.Empty;
			}

			using (Aes aes = CreateAes(password, salt, hashAlgorithm))
			{
				byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV);
				byte[] result = new byte[aes.IV.Length + cipher.Length];
				aes.IV.CopyTo(result, 0);
				cipher.CopyTo(result, aes.IV.Length);
				return Convert.ToBase64String(result);
			}
		}

		public static string Decrypt(string cipherText, string password, string salt = null, string hashAlgorithm = null)
		{
			if (string.IsNullOrEmpty(cipherText))
			{
				return string.Empty;
			}

			byte[] data = Convert.FromBase64String(cipherText);
			using (Aes aes = CreateAes(password, salt, hashAlgorithm))
			{
				int ivLength = aes.BlockSize / 8;
				byte[] iv = new byte[ivLength];
				Array.Copy(data, iv, ivLength);
				byte[] plain = aes.DecryptCbc(new ReadOnlySpan<byte>(data, ivLength, data.Length - ivLength), iv);
				return Encoding.UTF8.GetString(plain);
			}
		}

		private static Aes CreateAes(string password, string salt, string hashAlgorithm)
		{
			Aes aes = Aes.Create();
			aes.Key = Rfc2898DeriveBytes.Pbkdf2(password, Encoding.UTF8.GetBytes(salt ?? DEFAULT_SALT), ITERATIONS,
			                                    new HashAlgorithmName(hashAlgorithm ?? "SHA256"), 32);
			return aes;
		}
	}
}
