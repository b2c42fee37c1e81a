/*
 * Returns the MD5 hash of a string's UTF-8 bytes as 32 lowercase hex characters.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;

public static class MD5Test
{
	public static string Md5Sum(string strToEncrypt)
	{
		UTF8Encoding ue = new UTF8Encoding();
		byte[] bytes = ue.GetBytes(strToEncrypt);
		
		// hash bytes
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] hashBytes = md5.ComputeHash(bytes);
		
		// Convert the hashed bytes to a string (base 16)
		string hashString = string.Empty;
		
		for (int i = 0; i < hashBytes.Length; i++)
		{
			// Pads each byte to two digits, so 10 becomes "0a" rather than "a".
			hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}
	
		return hashString.PadLeft(32, '0');
	}
}
