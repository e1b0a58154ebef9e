// Cifrado simetrico de textos: AES-128 en CBC con clave e IV derivados de la clave de paso (MD5 y SHA-256),
// asi que el mismo texto y clave dan siempre el mismo resultado, en base64.
using System;
using System.Security.Cryptography;
using System.Text;

public static class EncDec
{
	private static Aes crear(string passkey)
	{
		Aes aes = Aes.Create();
		aes.Key = MD5.HashData(Encoding.UTF8.GetBytes(passkey));
		aes.IV = SHA256.HashData(Encoding.UTF8.GetBytes(passkey))[..16];
		return aes;
	}

	public static string Encrypt(string plain, string passkey)
	{
		using (Aes aes = crear(passkey))
			return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(plain), aes.IV));
	}

	// Un texto que no se descifra con esta clave da cadena vacia.
	public static string Decrypt(string cipher, string passkey)
	{
		try {
			using (Aes aes = crear(passkey))
				return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(cipher), aes.IV));
		} catch (Exception) {
			return string.Empty;
		}
	}
}
