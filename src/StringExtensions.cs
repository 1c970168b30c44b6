/*
 * Copies a string's UTF-16 code units raw into bytes, two per char, in the machine's byte order.
 * For example, "ab" gives four bytes.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

public static class StringExtensions
{
	public static byte[] GetBytes(this string str)
	{
		byte[] bytes = new byte[str.Length * sizeof(char)];
		System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
		return bytes;
	}		
}
