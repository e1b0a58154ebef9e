/*
 * Returns the MD5 hash of a string's UTF-8 bytes as 32 lowercase hex characters.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

[NotConvertedAttribute,NotRenamedAttribute]
public static class MD5Wrapper
{
	[NotRenamedAttribute]
	public static string Md5Sum(string strToEncrypt)
	{
	    System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
	    byte[] bytes = ue.GetBytes(strToEncrypt);
	 
	    // hash bytes
	    System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
	    byte[] hashBytes = md5.ComputeHash(bytes);
	 
	    string hashString = "";
	    
		for (int i = 0; i < hashBytes.Length; i++)
		{
			// Convert.ToString with base 16 drops leading zeros, so each byte is padded to two
			// digits: 0x0a gives a, then 0a.
			hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}
		
	    return hashString.PadLeft(32, '0');
	}

}
